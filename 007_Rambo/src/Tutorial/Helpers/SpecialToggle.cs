using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// A toggle that the tutorial locks together with the buttons while a batch is sent; it stays
    /// interactable only while nobody holds a lock on it.
    /// </summary>
    public class SpecialToggle : Toggle
    {
        [SerializeField] private bool _lockOnBatch = true;
        [SerializeField] private bool _desaturateTextOnLock = true;

        private readonly HashSet<object> _lockOwners = new HashSet<object>();

        public bool LockOnBatch
        {
            get { return _lockOnBatch; }
        }

        public bool DesaturateTextOnLock
        {
            get { return _desaturateTextOnLock; }
        }

        public void Lock(bool locked, object owner)
        {
            if (locked)
                _lockOwners.Add(owner);
            else
                _lockOwners.Remove(owner);

            interactable = _lockOwners.Count == 0;
        }

        protected override void Awake()
        {
            base.Awake();
            ButtonsController.Instance.RegisterToggle(this);
        }

        protected override void OnDestroy()
        {
            ButtonsController.Instance.UnregisterToggle(this);
            base.OnDestroy();
        }
    }
}
