using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// Reports presses and taps that land outside its hosts, so panels and tooltips can close on a
    /// tap elsewhere. The events carry the object that was touched, null when nothing was hit.
    /// </summary>
    public class TouchOutsideHandler : MonoBehaviour
    {
        private readonly List<GameObject> _hosts = new List<GameObject>();

        public event Action<GameObject> OnPointerDown;
        public event Action<GameObject> OnPointerOutsideClick;

        public void AddHost(GameObject host)
        {
            if (!_hosts.Contains(host))
                _hosts.Add(host);
        }

        public void RemoveHost(GameObject host)
        {
            _hosts.Remove(host);
        }

        /// <summary>
        /// A press (isClick false) or a finished tap on the target; touches inside a host are
        /// ignored.
        /// </summary>
        public void HandlePointer(GameObject target, bool isClick)
        {
            if (!enabled || IsInsideHost(target))
                return;

            var handler = isClick ? OnPointerOutsideClick : OnPointerDown;
            if (handler != null)
                handler(target);
        }

        private bool IsInsideHost(GameObject target)
        {
            for (var current = target != null ? target.transform : null; current != null; current = current.parent)
            {
                if (_hosts.Contains(current.gameObject))
                    return true;
            }

            return false;
        }

        private void Update()
        {
            if (UnityEngine.Input.GetMouseButtonDown(0))
                HandlePointer(null, false);
            if (UnityEngine.Input.GetMouseButtonUp(0))
                HandlePointer(null, true);
        }
    }
}
