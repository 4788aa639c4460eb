// Stand-in for Unity UI (UnityEngine.UI), the event system (UnityEngine.EventSystems) and scene
// loading (UnityEngine.SceneManagement). No layout and no drawing: a click or a drag reaches the
// handler interfaces of the object it is sent to, as the start sends it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Delegate lists stand in for UnityEvent. Button and Toggle invoke them from OnPointerClick,
    /// Toggle and ToggleGroup keep at most one toggle on, and LoadSceneAsync queues its operation
    /// on Engine.pendingLoads.
    /// </summary>
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() { foreach (Action a in listeners.ToList()) a(); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T arg) { foreach (Action<T> a in listeners.ToList()) a(arg); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        [NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here because PointerEventData carries no button, unlike
            // Unity's Button, which reacts only to the left button.
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        [NonSerialized] public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        bool isOnField;

        /// <summary>A change raises onValueChanged; in a group that can't switch off, the one on stays on.</summary>
        public bool isOn
        {
            get => isOnField;
            set
            {
                if (isOnField == value || (!value && group != null && !group.allowSwitchOff)) return;
                isOnField = value;
                if (value && group != null) group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }

        internal void SetOff()
        {
            if (!isOnField) return;
            isOnField = false;
            onValueChanged.Invoke(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) isOn = !isOn;
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
        [NonSerialized] readonly List<Toggle> toggles = new List<Toggle>();
        public void NotifyToggleOn(Toggle on)
        {
            // A toggle joins this list only when it turns on. Unity registers a toggle as soon as
            // its group is set, so a toggle that was turned on before its group was assigned is
            // never switched off here.
            if (!toggles.Contains(on)) toggles.Add(on);
            foreach (Toggle t in toggles.ToList())
                if (t != on) t.SetOff();
        }
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class ScrollRect : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        void OnEnable() => current = this;

        /// <summary>There is no layout here, so nothing is ever under the pointer.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly string sceneName;
        internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene (registered by the start) is built on a later frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            Engine.pendingLoads.Add(op);
            return op;
        }
    }
}
