/*
 * Help panel that opens or closes through the OpenTeachingPanel bool event and closes from its
 * return button or a drag. The listener is added in EventRegister and removed in OnDestroy, so the
 * two calls must keep the same bool signature.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TeachingPanel : BaseUI,IDragHandler
{
    private Button ReturnBtn;
    public override void Init()
    {
        base.Init();

        ReturnBtn= transform.Find("ReturnBtn").GetComponent<Button>();

        ReturnBtn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);       
        });
    }
    public override void EventRegister()
    {
        EventCenter.AddListener<bool>(EventDefine.OpenTeachingPanel, ShowTeachingPanel);
    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventDefine.OpenTeachingPanel, ShowTeachingPanel);
    }
    void ShowTeachingPanel(bool isTrue)
    {
        Hide(isTrue);
    }
    public void OnDrag(PointerEventData eventData)
    {
        // The press x and y are summed before taking the absolute value, so a press at (100, 200)
        // gives 300 and closes the panel. Only presses near where x + y is zero keep it open.
        if (Mathf.Abs(eventData.pressPosition.x + eventData.pressPosition.y) > 0.5f)
        {
            MonoSingleton<AudioSvc>.Instance.PlayUIAudio(AssetsManager.GetAssets().PsCheck);
            gameObject.SetActive(false);
        }
    }
}
