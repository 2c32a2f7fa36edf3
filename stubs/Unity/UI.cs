// Stand-in for the Unity engine's UI (not available on these machines): components hold their state
// (texts, sprites, fills, listeners); layout calls do nothing, as there is no screen.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour { }

    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        public Sprite sprite;
        public Type type;
        public FillMethod fillMethod;
        public float fillAmount = 1;
        public bool preserveAspect;
        /// <summary>
        /// Setting overrideSprite replaces sprite in this stub. In Unity the two are separate, and
        /// an override is drawn instead of sprite without changing it.
        /// </summary>
        public Sprite overrideSprite { get => sprite; set => sprite = value; }

        public override void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public bool supportRichText = true;
        public TextAnchor alignment;
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public Graphic targetGraphic;

        public bool interactable
        {
            get => m_Interactable;
            set => m_Interactable = value;
        }

        public Image image => GetComponent<Image>();
        public bool IsInteractable() => m_Interactable && isActiveAndEnabled;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get => m_OnClick;
            set => m_OnClick = value;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here, and CanvasGroup is never checked. Unity's Button
            // reacts only to the left button and honours CanvasGroup.interactable.
            if (IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1;
        [SerializeField] float m_Value;

        public float value
        {
            get => m_Value;
            set
            {
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal;
        public bool vertical = true;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        [SerializeField] float m_VerticalNormalizedPosition = 1;

        public float verticalNormalizedPosition
        {
            get => m_VerticalNormalizedPosition;
            set
            {
                if (m_VerticalNormalizedPosition == value) return;
                m_VerticalNormalizedPosition = value;
                // The event fires at once and no content moves. Unity moves the content and raises
                // onValueChanged later, in LateUpdate.
                onValueChanged.Invoke(new Vector2(horizontalNormalizedPosition, value));
            }
        }

        public float horizontalNormalizedPosition;
        public Vector2 velocity;

        public void StopMovement() => velocity = Vector2.zero;
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit;
        public FitMode verticalFit;
        public void SetLayoutHorizontal() { }
        public void SetLayoutVertical() { }
    }


    public class VerticalLayoutGroup : UIBehaviour { }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Both calls do nothing here, while Unity recomputes layout or schedules it.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        public float speed = 1;
        public void SetInteger(string name, int value) => _parameters[name] = value;
        public int GetInteger(string name) => _parameters.TryGetValue(name, out var v) ? (int)v : 0;
        public void SetBool(string name, bool value) => _parameters[name] = value;
        public bool GetBool(string name) => _parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetFloat(string name, float value) => _parameters[name] = value;
        public float GetFloat(string name) => _parameters.TryGetValue(name, out var v) ? (float)v : 0;
        public void SetTrigger(string name) => _parameters[name] = true;
        /// <summary>
        /// Any parameter name is accepted here, and Play only records the name. Unity warns on
        /// names its controller lacks, and Play switches state.
        /// </summary>
        public void Play(string stateName) => _parameters["$state"] = stateName;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract int Count { get; }
        /// <summary>
        /// This stub always gives 0, whereas Unity counts the listeners set in the inspector.
        /// </summary>
        public int GetPersistentEventCount() => 0;
        public int ListenerCount => Count;
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> _calls = new List<UnityAction>();
        internal override int Count => _calls.Count;
        public void AddListener(UnityAction call) => _calls.Add(call);
        public void RemoveListener(UnityAction call) => _calls.Remove(call);
        public void RemoveAllListeners() => _calls.Clear();

        public void Invoke()
        {
            foreach (var c in _calls.ToArray()) c();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
        internal override int Count => _calls.Count;
        public void AddListener(UnityAction<T0> call) => _calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _calls.Remove(call);
        public void RemoveAllListeners() => _calls.Clear();

        public void Invoke(T0 arg)
        {
            foreach (var c in _calls.ToArray()) c(arg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position;
        public Vector2 pressPosition;
        public RaycastResult pointerCurrentRaycast;
        public GameObject pointerPress;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    /// <summary>There is no screen to cast rays into: a raycast hits what the pointer names.</summary>
    public class EventSystem : UI.UIBehaviour
    {
        static EventSystem _current;
        public static EventSystem current
        {
            // The first read creates an EventSystem if none is set, where Unity returns null.
            get => _current ?? (_current = new GameObject("EventSystem").AddComponent<EventSystem>());
            set => _current = value;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // The list is added to without being cleared first, unlike Unity.
            if (eventData.pointerCurrentRaycast.gameObject != null) raycastResults.Add(eventData.pointerCurrentRaycast);
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, e) => h.OnPointerClick((PointerEventData)e);
        public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, e) => h.OnPointerDown((PointerEventData)e);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, e) => h.OnPointerUp((PointerEventData)e);
        public static EventFunction<IEndDragHandler> endDragHandler => (h, e) => h.OnEndDrag((PointerEventData)e);

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = target.GetComponents<T>();
            foreach (var h in handlers)
                if (!(h is Behaviour b) || b.isActiveAndEnabled) functor(h, eventData);
            // This is true whenever the target has a handler, even a disabled one that was
            // skipped. Unity counts only active, enabled handlers.
            return handlers.Length > 0;
        }
    }
}

namespace UnityEngine.Playables
{
    // MyToggle.cs names this namespace and uses none of it.
    public class PlayableDirector : Behaviour { }
}
