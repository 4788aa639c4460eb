/*
 * Singleton keyed by prefab name. GetObject reuses a waiting pooled object, or instantiates the
 * Resources prefab at that path and renames the clone to the key so it goes back under the same
 * name. PushObject lazily creates the "Pool" root and one pool per new key. Clean forgets every
 * pool and the root without destroying them.
 */
using System.Collections.Generic;
using UnityEngine;

public class LHPoolManager : LHBaseMgr<LHPoolManager>
{
    public Dictionary<string, LHPoolData> m_PoolDic = new Dictionary<string, LHPoolData>();

    private GameObject m_PoolObj;

    public GameObject GetObject(string name)
    {
        GameObject obj = null;

        if (m_PoolDic.ContainsKey(name) && m_PoolDic[name].m_PoolList.Count > 0)
        {
            obj = m_PoolDic[name].GetObject();
        }
        else
        {
            obj = GameObject.Instantiate(Resources.Load<GameObject>(name));
            obj.name = name;
        }
        return obj;

    }

    public void PushObject(string name, GameObject obj)
    {
        if (m_PoolObj == null)
        {
            m_PoolObj = new GameObject("Pool");

        }
        if (m_PoolDic.ContainsKey(name))
        {
            m_PoolDic[name].PushObject(obj);
        }
        else
        {
            m_PoolDic.Add(name, new LHPoolData(obj, m_PoolObj));

        }

    }
    public void Clean()
    {
        m_PoolDic.Clear();
        m_PoolObj = null;
    }


}
