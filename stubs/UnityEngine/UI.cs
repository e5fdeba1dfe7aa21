// Engine stand-in: Unity's UI, its events and the event system, as plain holders. The host plays
// the touches and clicks (see example/).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners added while it is being invoked are called from the next Invoke on.</summary>
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    /// <summary>A scene's persistent calls come first and stay when the scripts' listeners are removed.</summary>
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> persistent = new List<UnityAction<T0>>(), listeners = new List<UnityAction<T0>>();
        public void AddPersistentListener(UnityAction<T0> call) { persistent.Add(call); }
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in persistent.Concat(listeners).ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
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
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>Setting value keeps it between minValue and maxValue and fires onValueChanged when it changes.</summary>
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// minValue and maxValue are plain fields in this stub, so changing either leaves the
        /// current value unclamped, unlike Unity, which clamps the value again when either bound
        /// changes.
        /// </summary>
        public float minValue;
        public float maxValue = 1f;
        float current;

        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

}

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public class EventSystem : Behaviour { }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored in this stub, unlike Unity, which stores it in the
        /// event data.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
    }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerEnter;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}
