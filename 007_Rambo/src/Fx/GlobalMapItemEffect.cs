/*
 * Base for effects played on global map items. The constructor captures the view's position, the
 * view's bubble fade method and a sound key. Subclasses supply the prefab id.
 */
using System;
using Rambo.GlobalMap;
using UnityEngine;

namespace Rambo.Fx
{
    public abstract class GlobalMapItemEffect
    {
        public abstract string PrefabId { get; }
        public Vector3 Position { get; private set; }
        public string Sound { get; private set; }
        private readonly Action<bool> _guiHandler;

        protected GlobalMapItemEffect(GlobalMapItemView view, string soundKey)
        {
                // Position is read once here, so later movement of the view is not reflected.
                Position = view.transform.position;
                _guiHandler = view.SetBubbleVisibleWithFade;
                Sound = soundKey;
        }
	
        /// <summary>
        /// Forwards to the view's SetBubbleVisibleWithFade captured at construction.
        /// </summary>
        public void ShowGui(bool show)
        {
            if (_guiHandler != null)
            {
                _guiHandler(show);
            }
        }
    }
}
