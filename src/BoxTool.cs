/*
 * Reward chest on the order screen that reacts to a click. Clicking broadcasts OpenBox with the
 * chest id, then 1.5 seconds later plays a pooled burst effect on the chest and broadcasts
 * ShowAwark. Listeners can then fill in the reward through ShowAwarkCoin or ShowAwarkTool, which
 * use child views cached in Start, so they must not run before Start.
 */
using Lean.Pool;
using PEUtils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 
/// 订单的宝箱的脚本，点击后打开宝箱并显示获得的金币或工具
/// 
/// </summary>
public class BoxTool : MonoBehaviour, IPointerClickHandler
{
    public BoxID boxID;
    private Animator animator;
    private Text AwarkTxt;
    private Image AwarkTool;
    private GameObject AwarkCoin, AwarkToolGO, BoxEffect;

    private void Start()
    {
        AwarkTool = transform.Find("AwarkTool").GetComponent<Image>();
        AwarkTxt = transform.Find("AwarkCoin/AwarkTxt").GetComponent<Text>();
        BoxEffect = Resources.Load<GameObject>("Effect/BoxEffect");
        AwarkCoin = transform.Find("AwarkCoin").gameObject;
        AwarkToolGO = transform.Find("AwarkTool").gameObject;
    }

    public void ShowAwarkCoin(bool isShow,int number)
    {
        AwarkCoin.SetActive(isShow);
        AwarkTxt.text = number.ToString();
    }
    public void ShowAwarkTool(bool isShow, int number)
    {
        AwarkToolGO.SetActive(isShow);
        // The tool icon is loaded by number from Resources, e.g. number 3 loads KnifeSpr/knife3.
        AwarkTool.sprite = Resources.Load<Sprite>("KnifeSpr/knife" + number);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        EventCenter.Broadcast<int>(EventDefine.OpenBox, (int)boxID);
        // The task fires once after 1500 ms; the effect is returned to the pool 1.5 s after
        // spawning, so each click gets a short-lived instance.
        TimeSvc.Instance.AddTimeTask((tid) =>
        {
            GameObject effect = LeanPool.Spawn(BoxEffect, this.transform, false);
            effect.transform.localPosition = new Vector3(0, 0, -500);
            effect.transform.localScale = new Vector3(128, 128, 128);
            LeanPool.Despawn(effect, 1.5f);
            EventCenter.Broadcast<int>(EventDefine.ShowAwark, (int)boxID);
        }, 1500, PETimeUnit.Millisecond, 1);
    }
}
