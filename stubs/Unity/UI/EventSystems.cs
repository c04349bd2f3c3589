// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, the event system objects, pointer data and handler interfaces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    // Input arrives through Player's tap, drag and pointer calls, so these only mark the scene as having an event system.
    public class EventSystem : UIBehaviour { }
    public abstract class BaseInputModule : UIBehaviour { }
    public class StandaloneInputModule : BaseInputModule { }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped in this stub, unlike Unity, which keeps it in the
        /// event data.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button;
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    // Delivers the driver's pointer input: each event goes to the nearest object up the hierarchy with an active handler.
    internal static class PointerInput
    {
        /// <summary>
        /// Only enclosing CanvasGroups decide a hit here, and raycastTarget is never looked at; in
        /// Unity, GraphicRaycaster also needs a Graphic with raycastTarget set.
        /// </summary>
        static bool Hittable(GameObject target) =>
            target != null && target.activeInHierarchy &&
            !Groups(target).Any(g => g.enabled && !g.blocksRaycasts);

        static IEnumerable<CanvasGroup> Groups(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>()) yield return g;
        }

        static void Send<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call) where T : class
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.m_Components.Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToArray();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers)
                {
                    try { call(h, data); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return;
            }
        }

        static PointerEventData At(GameObject target, Vector2 position)
        {
            Input.mousePosition = position;
            return new PointerEventData(null) { position = position };
        }

        // The screen point at the centre of the target (its canvas camera, or pixels for an overlay canvas).
        internal static Vector2 ScreenPoint(GameObject target)
        {
            Vector3 world = target.transform.position;
            Canvas canvas = target.GetComponentInParent<Canvas>()?.rootCanvas;
            Camera cam = canvas != null && canvas.renderMode == RenderMode.ScreenSpaceCamera ? canvas.worldCamera : null;
            return cam != null ? cam.WorldToScreenPoint(world) : world;
        }

        internal static void Tap(GameObject target)
        {
            if (!Hittable(target)) return;
            PointerEventData data = At(target, ScreenPoint(target));
            Send<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d));
            Send<IPointerUpHandler>(target, data, (h, d) => h.OnPointerUp(d));
            Send<IPointerClickHandler>(target, data, (h, d) => h.OnPointerClick(d));
        }

        internal static void Enter(GameObject target)
        {
            if (Hittable(target)) Send<IPointerEnterHandler>(target, At(target, ScreenPoint(target)), (h, d) => h.OnPointerEnter(d));
        }

        internal static void Exit(GameObject target)
        {
            if (target != null && target.activeInHierarchy) Send<IPointerExitHandler>(target, At(target, ScreenPoint(target)), (h, d) => h.OnPointerExit(d));
        }

        internal static void Drag(GameObject target, Vector2 from, Vector2 to, int steps)
        {
            if (!Hittable(target)) return;
            PointerEventData data = At(target, from);
            Send<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d));
            Send<IBeginDragHandler>(target, data, (h, d) => h.OnBeginDrag(d));
            for (int i = 1; i <= steps; i++)
            {
                data.position = Vector2.Lerp(from, to, (float)i / steps);
                Input.mousePosition = data.position;
                Send<IDragHandler>(target, data, (h, d) => h.OnDrag(d));
                Player.Step();
            }
            // End-drag goes out before pointer-up here, whereas Unity's StandaloneInputModule
            // sends pointer-up first and end-drag after it.
            Send<IEndDragHandler>(target, data, (h, d) => h.OnEndDrag(d));
            Send<IPointerUpHandler>(target, data, (h, d) => h.OnPointerUp(d));
        }
    }
}
