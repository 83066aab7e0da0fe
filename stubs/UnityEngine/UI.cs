// Stand-in for Unity's engine: UnityEngine.Events (UnityEvent), UnityEngine.EventSystems (EventSystem) and
// UnityEngine.UI (Text, Image, RawImage, Button, InputField, Slider, Scrollbar, ScrollRect) as plain state.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
        /// <summary>A copy for an instantiated object: listeners whose target is in the copied hierarchy point at the copy.</summary>
        internal UnityEventBase CloneFor(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var d in listeners)
                copy.listeners.Add(d.Target != null && !d.Method.IsStatic && map.TryGetValue(d.Target, out var t)
                    ? Delegate.CreateDelegate(d.GetType(), t, d.Method) : d);
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var d in listeners.ToArray()) ((UnityAction)d)(); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var d in listeners.ToArray()) ((UnityAction<T0>)d)(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    /// <summary>current is the first enabled one; EngineHost.Click selects the clicked object.</summary>
    public class EventSystem : UIBehaviour
    {
        internal static EventSystem currentField;
        GameObject selected;
        public static EventSystem current => Object.Alive(currentField) ? currentField : null;
        public GameObject currentSelectedGameObject => Object.Alive(selected) ? selected : null;
        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
        void OnEnable() { if (current == null) currentField = this; }
        /// <summary>
        /// Unity's current falls back to the next enabled EventSystem when the current one is
        /// disabled; here current stays null until another one is enabled.
        /// </summary>
        void OnDisable() { if (ReferenceEquals(currentField, this)) currentField = null; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        float _fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        /// <summary>The target graphic as an Image; unset, the Image beside it (as the editor wires a new button).</summary>
        public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }

        /// <summary>A Slider's or Scrollbar's value: clamped to 0..1, and a change tells the event.</summary>
        internal static void SetClamped(ref float field, float value, UnityEvent<float> changed)
        {
            var v = Mathf.Clamp01(value);
            if (v == field) return;
            field = v;
            changed.Invoke(v);
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        string _text = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public Text textComponent { get; set; }
        public ContentType contentType { get; set; }
        /// <summary>Setting it shows it in textComponent (masked for passwords) and tells onValueChanged when it changed.</summary>
        public string text
        {
            get => _text;
            set
            {
                // Every character is kept here, whatever the contentType; Unity's setter also
                // drops characters that the content type's validation forbids.
                var v = value ?? "";
                if (v == _text) return;
                _text = v;
                if (textComponent != null) textComponent.text = contentType == ContentType.Password ? new string('*', v.Length) : v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        /// <summary>
        /// Unity's Slider has settable minValue, maxValue and wholeNumbers; this one has none, so
        /// its range is fixed at 0..1.
        /// </summary>
        float _value;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        /// <summary>Clamped to 0..1; a change tells onValueChanged.</summary>
        public float value { get => _value; set => SetClamped(ref _value, value, onValueChanged); }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        float _value;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        /// <summary>Clamped to 0..1; a change tells onValueChanged.</summary>
        public float value { get => _value; set => SetClamped(ref _value, value, onValueChanged); }
    }

    public class ScrollRect : UIBehaviour
    {
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
    }
}
