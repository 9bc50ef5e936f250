// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction), UnityEngine.EventSystems (EventSystem)
// and UnityEngine.UI (Text, Image, Button, Toggle, InputField, Slider, ScrollRect, LayoutRebuilder): state
// and events only, nothing is drawn. A tap is: EventSystem.current.SetSelectedGameObject(b.gameObject);
// b.onClick.Invoke().
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners added at run time (there are no scene-wired ones here).</summary>
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (Delegate d in listeners.ToArray()) ((UnityAction)d)(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0>)d)(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    /// <summary>Holds the selected object (the last one tapped); current is created on first use.</summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem currentValue;
        GameObject selected;

        public static EventSystem current
        {
            get
            {
                if (!currentValue) currentValue = new GameObject("EventSystem").AddComponent<EventSystem>();
                return currentValue;
            }
        }

        public GameObject currentSelectedGameObject { get { return selected ? selected : null; } }

        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        string value = "";

        public string text { get { return value; } set { this.value = value ?? ""; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        float fill = 1f;
    }

    public class Button : UIBehaviour
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }

    public class Toggle : UIBehaviour
    {
        public bool isOn { get; set; }
    }

    /// <summary>onEndEdit is fired by whoever ends the edit.</summary>
    public class InputField : UIBehaviour
    {
        string value = "";

        public UnityEvent<string> onEndEdit { get; set; } = new UnityEvent<string>();

        public string text { get { return value; } set { this.value = value ?? ""; } }
    }

    /// <summary>value is kept within [minValue, maxValue].</summary>
    public class Slider : UIBehaviour
    {
        float min = 0f, max = 1f, v = 0f;

        public float minValue { get { return min; } set { min = value; this.value = v; } }
        public float maxValue { get { return max; } set { max = value; this.value = v; } }
        public float value { get { return v; } set { v = Mathf.Clamp(value, min, max); } }
    }

    /// <summary>Has a Viewport/Content; its own rect is tall enough that a list lays out every row.</summary>
    public class ScrollRect : UIBehaviour
    {
        const float Height = 1000000f;

        public RectTransform content { get; set; }
        public UnityEvent<Vector2> onValueChanged { get; set; } = new UnityEvent<Vector2>();
        public Vector2 normalizedPosition { get; set; } = new Vector2(0, 1);

        internal override void OnCreate()
        {
            ((RectTransform)transform).sizeDelta = new Vector2(1000, Height);
            RectTransform viewport = (RectTransform)transform.Find("Viewport");
            viewport.sizeDelta = new Vector2(1000, Height);
            content = (RectTransform)viewport.Find("Content");
            content.pivot = new Vector2(0.5f, 1f);
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
