using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// A tappable object of the map. At most one is selected at a time; a tap switches this one's
    /// selection, and destroying it lets go of the selection.
    /// </summary>
    public abstract class EventProvider : MonoBehaviour
    {
        private bool _disposed;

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
