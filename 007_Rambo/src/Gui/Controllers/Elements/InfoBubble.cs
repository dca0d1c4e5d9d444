/*
 * A clickable UI bubble with an icon. Callers set its sprite directly or by id and register click
 * actions, and the OnClick hook runs every registered action.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class InfoBubble : MonoBehaviour
    {
        [SerializeField]
        private Image _icon;

        private event Action _clickCallback;
    
        public void SetIconId(string iconId)
        {
            _icon.SetLoadableSprite(iconId);
        }

        public void SetCallback(Action clickCallback)
        {
            // Callbacks accumulate: each call adds another handler and keeps the earlier ones.
            _clickCallback += clickCallback;
        }

        public void SetIcon(Sprite icon)
        {
            _icon.sprite = icon;
        }

        public void OnClick()
        {
            if (_clickCallback != null)
            {
                _clickCallback();
            }
        }

        public void OnDestroy()
        {
            // Dropping all handlers on destroy releases the delegates that callers registered.
            _clickCallback = null;
        }
    }
}
