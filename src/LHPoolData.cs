/*
 * Holds the inactive pooled copies of one prefab under a parent named after it. PushObject
 * deactivates each object and reparents it there, and GetObject takes the oldest one, reactivates
 * it and detaches it; an empty list throws, so callers check Count first.
 */
using System.Collections.Generic;
using UnityEngine;

public class LHPoolData
{
    public GameObject m_FatherObj;

    public  List<GameObject> m_PoolList;

    public LHPoolData(GameObject obj, GameObject poolObj)
    {
        m_FatherObj = new GameObject(obj.name);

        m_FatherObj.transform.SetParent(poolObj.transform);
        m_PoolList = new List<GameObject>();
        PushObject(obj);
    }

    public void PushObject(GameObject obj)
    {
        m_PoolList.Add(obj);
        obj.SetActive(false);
        obj.transform.SetParent(m_FatherObj.transform);


    }


    public GameObject GetObject()
    {
        GameObject obj = m_PoolList[0];
        if (obj == null)
        {
            Debug.Log("不可能啊");
            Debug.Log(m_PoolList);
        }
        m_PoolList.RemoveAt(0);
        obj.SetActive(true);

        obj.transform.parent = null;

        return obj;
    }


}
