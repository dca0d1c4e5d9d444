using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// A tappable object of the map. At most one is selected at a time; a tap switches this one's
    /// selection, a press held without a tap or a drag selects it, and destroying it lets go of
    /// the selection.
    /// </summary>
    public abstract class EventProvider : MonoBehaviour
    {
        private const float LongPressDuration = 0.5f;

        private bool _disposed;

        /// <summary>
        /// When the pointer went down on the object, or -1 when no press is pending.
        /// </summary>
        protected float _pressTime = -1;

        public static EventProvider Selected { get; set; }

        public bool IsThisSelected
        {
            get { return Selected == this; }
        }

        /// <summary>
        /// Selects this object, or deselects it when it is selected or when clear is set.
        /// </summary>
        public virtual void SwitchState(bool clear = false)
        {
            if (clear || IsThisSelected)
            {
                if (IsThisSelected)
                    Selected = null;
            }
            else
            {
                Selected = this;
            }
        }

        public virtual void OnPointerClick(BaseEventData eventData)
        {
            SwitchState();
        }

        public virtual void OnPointerDown(BaseEventData eventData)
        {
            _pressTime = Time.time;
        }

        public virtual void OnPointerUp(BaseEventData eventData)
        {
            _pressTime = -1;
        }

        public virtual void OnDrag(BaseEventData eventData)
        {
        }

        public virtual void Update()
        {
            if (_pressTime < 0 || Time.time - _pressTime < LongPressDuration)
                return;

            _pressTime = -1;
            if (!IsThisSelected)
                SwitchState();
        }

        /// <summary>
        /// The object's pointer handlers, for the GUI that stands for it on the canvas (a bubble, a
        /// label), so that a tap there acts as a tap on the object.
        /// </summary>
        protected Dictionary<EventTriggerType, UnityAction<BaseEventData>> GetEventTriggerEntries()
        {
            return new Dictionary<EventTriggerType, UnityAction<BaseEventData>>
            {
                {EventTriggerType.PointerClick, OnPointerClick},
                {EventTriggerType.PointerDown, OnPointerDown},
                {EventTriggerType.PointerUp, OnPointerUp},
                {EventTriggerType.Drag, OnDrag},
            };
        }

        /// <summary>
        /// Releases what the provider holds (OnDispose runs once, here or when the object is
        /// destroyed) and destroys its object.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            OnDispose();
            Destroy(gameObject);
        }

        protected virtual void OnDispose()
        {
            if (IsThisSelected)
                Selected = null;
        }

        protected virtual void OnDestroy()
        {
            if (_disposed)
                return;

            _disposed = true;
            OnDispose();
        }
    }
}
