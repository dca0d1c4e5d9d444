/*
 * Binds a dialog tab to an action entry. DialogTabsManager calls Awake on every entry in its own
 * Awake, before any tab selection can reach Handle.
 */
using System;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;

namespace Rambo.Gui.Data
{
    [Serializable]
    public class TabCallbackEntry
    {
        [SerializeField]
        public DialogTab Tab;
        [SerializeField]
        private ActionEntry _callback;

        public void Awake()
        {
            _callback.Awake();
        }
        
        public void Handle()
        {
            _callback.Action.Invoke();
        }
    }
}
