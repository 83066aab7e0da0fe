// Stand-in for Unity's engine: UnityEngine.Events (UnityEvent), UnityEngine.EventSystems (EventSystem) and
// UnityEngine.UI (Text, Image, RawImage, Button, Toggle, InputField, Slider, Scrollbar, ScrollRect, Canvas...).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() => listeners.Clear();
        public int GetPersistentEventCount() => 0;
        /// <summary>Listener count (runtime ones included); not Unity's API.</summary>
        public int ListenerCount => listeners.Count;
        protected void Fire(params object[] args)
        {
            foreach (var d in listeners.ToArray()) d.DynamicInvoke(args);
        }

        /// <summary>A copy for an instantiated object: listeners whose target is in the copied hierarchy point at the copy.</summary>
        internal UnityEventBase CloneFor(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var d in listeners)
            {
                if (d.Target != null && map.TryGetValue(d.Target, out var t) && !d.Method.IsStatic)
                    copy.listeners.Add(Delegate.CreateDelegate(d.GetType(), t, d.Method));
                else copy.listeners.Add(d);
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() { foreach (var d in listeners.ToArray()) ((UnityAction)d)(); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0) { foreach (var d in listeners.ToArray()) ((UnityAction<T0>)d)(arg0); }
    }
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => listeners.Remove(call);
        public void Invoke(T0 arg0, T1 arg1) { foreach (var d in listeners.ToArray()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        internal static EventSystem currentField;
        GameObject selected;
        public static EventSystem current { get => Object.Alive(currentField) ? currentField : null; set => currentField = value; }
        public GameObject currentSelectedGameObject => Object.Alive(selected) ? selected : null;
        public GameObject firstSelectedGameObject { get; set; }
        public bool sendNavigationEvents { get; set; } = true;
        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { this.selected = selected; }
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
        void OnEnable() { if (current == null) currentField = this; }
        void OnDisable() { if (currentField == this) currentField = null; }
    }
    public class BaseInputModule : UIBehaviour { }
    public class StandaloneInputModule : BaseInputModule { }
    public class BaseRaycaster : UIBehaviour { }
    public class PhysicsRaycaster : BaseRaycaster { }

    public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } public GameObject selectedObject { get; set; } }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public GameObject pointerPress { get; set; }
        public int pointerId { get; set; }
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => (RectTransform)transform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public virtual void SetAllDirty() { }
        public virtual void SetNativeSize() { }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = color; c.a = alpha; color = c; }
    }
    public class MaskableGraphic : Graphic { public bool maskable { get; set; } = true; }

    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public class Text : MaskableGraphic
    {
        string _text = "";
        public virtual string text { get => _text; set => _text = value ?? ""; }
        public int fontSize { get; set; } = 14;
        public Font font { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        public float preferredWidth => _text.Length * fontSize * 0.5f;
        public float preferredHeight => fontSize * 1.2f;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        float _fill = 1f;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => sprite; set => sprite = value; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public int fillOrigin { get; set; }
        public bool fillClockwise { get; set; } = true;
        public bool preserveAspect { get; set; }
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
    }

    public enum Transition { None, ColorTint, SpriteSwap, Animation }
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
        public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray };
    }
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public virtual void Select() { EventSystem.current?.SetSelectedGameObject(gameObject); }
        public bool IsInteractable() => interactable;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public void SetAllTogglesOff() { foreach (var t in toggles.ToArray()) t.isOn = false; }
        public bool AnyTogglesOn() => toggles.Exists(t => t.isOn);
    }
    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool _isOn;
        ToggleGroup _group;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public Graphic graphic { get; set; }
        public ToggleGroup group
        {
            get => _group;
            set { _group?.toggles.Remove(this); _group = value; value?.toggles.Add(this); }
        }
        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (value && _group != null) foreach (var t in _group.toggles.ToArray()) if (t != this) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
        public void SetIsOnWithoutNotify(bool value) { _isOn = value; }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        string _text = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; }
        public InputType inputType { get; set; }
        public LineType lineType { get; set; }
        public TouchScreenKeyboardType keyboardType { get; set; }
        public bool readOnly { get; set; }
        public bool isFocused => EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject;
        /// <summary>Setting it shows it in textComponent (masked for passwords) and tells onValueChanged when it changed.</summary>
        public string text
        {
            get => _text;
            set
            {
                var v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == _text) return;
                _text = v;
                Show();
                onValueChanged.Invoke(v);
            }
        }
        public void SetTextWithoutNotify(string value) { _text = value ?? ""; Show(); }
        void Show()
        {
            if (textComponent != null)
                textComponent.text = contentType == ContentType.Password || inputType == InputType.Password ? new string('*', _text.Length) : _text;
        }
        public void ActivateInputField() => Select();
        public void DeactivateInputField() { }
        public void ForceLabelUpdate() => Show();
    }

    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float _value, _min, _max = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        public bool wholeNumbers { get; set; }
        public float minValue { get => _min; set { _min = value; Set(_value, false); } }
        public float maxValue { get => _max; set { _max = value; Set(_value, false); } }
        public float value { get => _value; set => Set(value, true); }
        public float normalizedValue { get => _max == _min ? 0f : (_value - _min) / (_max - _min); set => value = Mathf.Lerp(_min, _max, value); }
        public void SetValueWithoutNotify(float v) => Set(v, false);
        void Set(float v, bool notify)
        {
            v = Mathf.Clamp(v, _min, _max);
            if (wholeNumbers) v = Mathf.Round(v);
            if (v == _value) return;
            _value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        float _value;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        public float size { get; set; } = 0.2f;
        public int numberOfSteps { get; set; }
        public float value
        {
            get => _value;
            set
            {
                var v = Mathf.Clamp01(value);
                if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
        public void SetValueWithoutNotify(float v) { _value = Mathf.Clamp01(v); }
    }

    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        float _h, _v = 1f;
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public Vector2 velocity { get; set; }
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
        /// <summary>Follows the horizontal scrollbar when there is one.</summary>
        public float horizontalNormalizedPosition
        {
            get => horizontalScrollbar != null ? horizontalScrollbar.value : _h;
            set { _h = Mathf.Clamp01(value); if (horizontalScrollbar != null) horizontalScrollbar.value = _h; onValueChanged.Invoke(normalizedPosition); }
        }
        public float verticalNormalizedPosition
        {
            get => verticalScrollbar != null ? verticalScrollbar.value : _v;
            set { _v = Mathf.Clamp01(value); if (verticalScrollbar != null) verticalScrollbar.value = _v; onValueChanged.Invoke(normalizedPosition); }
        }
        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }
        public void StopMovement() { velocity = Vector2.zero; }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public static void ForceUpdateCanvases() { }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
    public class CanvasScaler : UIBehaviour { public Vector2 referenceResolution { get; set; } = new Vector2(800, 600); }
    public class GraphicRaycaster : BaseRaycaster { }
    public class Mask : UIBehaviour { public bool showMaskGraphic { get; set; } = true; }
    public class RectMask2D : UIBehaviour { }
    public class LayoutElement : UIBehaviour { public float preferredWidth { get; set; } = -1; public float preferredHeight { get; set; } = -1; }
    public class HorizontalLayoutGroup : UIBehaviour { public float spacing { get; set; } }
    public class VerticalLayoutGroup : UIBehaviour { public float spacing { get; set; } }
    public class GridLayoutGroup : UIBehaviour { public Vector2 cellSize { get; set; } = new Vector2(100, 100); public Vector2 spacing { get; set; } }
    public class ContentSizeFitter : UIBehaviour { }
    public class Outline : UIBehaviour { public Color effectColor { get; set; } = Color.black; }
    public class Shadow : UIBehaviour { public Color effectColor { get; set; } = Color.black; }
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
}
