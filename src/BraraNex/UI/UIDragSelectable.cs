/*
 * A selectable that marks itself as actively dragged on pointer down and forwards that event to
 * its own onPointerDown listeners. IsActive reports true only after such a press, and only while
 * the object is self-active and interactable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace BraraNex.UI
{
    internal class UIDragSelectable : UISelectable
    {
        [System.Serializable]
        public class UIDragSelectableEvent : UnityEvent<PointerEventData> { }
        public UIDragSelectableEvent onPointerDown { get; set; } = new UIDragSelectableEvent();

        [HideInInspector] public bool isActiveDrag;

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            // Set before invoking the listeners so they already see IsActive as true. Nothing in
            // this class sets it back to false.
            isActiveDrag = true;
            onPointerDown?.Invoke(eventData);
        }

        public override bool IsActive()
        {
            return base.gameObject.activeSelf && interactable && isActiveDrag;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Drops listeners added from code when the object is destroyed.
            onPointerDown.RemoveAllListeners();
        }
    }
}
