/*
 * Knife list item that reacts to CoinLockKnife events only when its type is Ordinary. In that case
 * it broadcasts the knife unlock cost as a negative AddTotalCoin, followed by a HideShopBtn
 * broadcast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KnifeItem :MonoBehaviour
{
    public KnifeType type;
    public GameTool[] Tools=new GameTool[9];
 
    void Awake()
    {
        // Paired with the removal in OnDestroy so that a destroyed item does not stay subscribed.
        EventCenter.AddListener(EventDefine.CoinLockKnife, CoinLockKnifeEvent);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventDefine.CoinLockKnife, CoinLockKnifeEvent);
    }

    private void CoinLockKnifeEvent()
    {
        if (type!=KnifeType.Ordinary)
        {
            return;
        }
        EventCenter.Broadcast<int>(EventDefine.AddTotalCoin, -GameConstant.NumberOfGoldToUnlockTheKnife);
        List<GameTool> thisTools = new List<GameTool>();

        if (thisTools.Count>=1)
        {
            int index;
            index = UnityEngine.Random.Range(0, thisTools.Count);
        }
        else
        {
            EventCenter.Broadcast(EventDefine.HideShopBtn, false);
        }
    }
    public void DesItem()
    {
        Destroy(this.gameObject);
    }
}
