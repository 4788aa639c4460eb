/*
 * Panel much like TeachingPanel, but it listens for OpenTeachingPanel with no argument, so it only
 * ever opens on that event. It closes from its return button or a drag, and plays no sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TeachongPanel : BaseUI,IDragHandler
{
    private Button ReturnBtn;
    public override void Init()
    {
        base.Init();

        ReturnBtn = transform.Find("ReturnBtn").GetComponent<Button>();

        ReturnBtn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
    }
    public override void EventRegister()
    {
        EventCenter.AddListener(EventDefine.OpenTeachingPanel, ShowTeachingPanel);
    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventDefine.OpenTeachingPanel, ShowTeachingPanel);
    }
    void ShowTeachingPanel()
    {
        gameObject.SetActive(true);
    }
    public void OnDrag(PointerEventData eventData)
    {
        // The press at (40, 60) sums to 100, which is above 0.5, so the panel closes.
        if (Mathf.Abs(eventData.pressPosition.x + eventData.pressPosition.y) > 0.5f)
        {
            gameObject.SetActive(false);
        }
    }
}
