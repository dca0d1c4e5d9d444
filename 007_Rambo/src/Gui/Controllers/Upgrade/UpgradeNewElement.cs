/*
 * Shows one entry from the next-level item list: a label, background and foreground tints, and an
 * optional icon. Styling comes from a serialized table of states, chosen by the entry's state or
 * by Available when state view is off. The icon sprite loads asynchronously through
 * ResourceStorage, and its handle is kept so OnDestroy can release it. Clicks reach subscribers
 * through OnClicked and the Click event; UpgradeNewItemsElement uses them to open a tooltip.
 */
using System;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Upgrade
{
    public class UpgradeNewElement : MonoBehaviour
    {
        [SerializeField] 
        private Text _numberField;
        [SerializeField] 
        private Image _back;
        [SerializeField] 
        private Image _front;
        [SerializeField] 
        private Image _icon;
        /// <summary>
        /// Should hold at least one entry per state type in use; Init looks entries up with First.
        /// </summary>
        [SerializeField] 
        protected UpgradeNewElementState[] _states;
        
        public event Action Click;
        
        private IResource<Sprite> _resource;
        
        [Serializable]
        protected struct UpgradeNewElementState
        {
            public NextLevelItemEntry.StateType Type;
            public int FontSize;
            public Color FontColor;
            public Color BackColor;
            public Color FrontColor;
            public Color IconColor;
        }

        public virtual void Init(NextLevelItemEntry entry, bool useStateView)
        {
            // First throws InvalidOperationException when no configured state matches the chosen
            // type.
            var state = useStateView ? _states.First(s => s.Type == entry.State) : _states.First(s => s.Type == NextLevelItemEntry.StateType.Available);
            _numberField.text = entry.Label;
            _numberField.fontSize = state.FontSize;
            _numberField.color = state.FontColor;
            _back.color = state.BackColor;
            _front.color = state.FrontColor;
            // Entries without an icon id hide the icon; no resource is requested.
            if (string.IsNullOrEmpty(entry.IconId))
            {
                _icon.gameObject.SetActive(false);
            }
            else
            {
                SetIcon(entry, state);  
            }
        }

        private void SetIcon(NextLevelItemEntry entry, UpgradeNewElementState state)
        {
            _resource = ResourceStorage.Instance.Get<Sprite>(entry.IconId);
            // The callback can run after Init returns. A null sprite keeps the previous sprite,
            // but size, tint and scale are still applied.
            _resource.GetAsset(sprite =>
            {
                if(sprite != null)
                {
                    _icon.sprite = sprite;
                }
                _icon.SetNativeSize();
                _icon.color = state.IconColor;

                // IconScale multiplies uniformly, for example 0.5 halves the icon on all three
                // axes.
                _icon.transform.localScale = Vector3.one * entry.IconScale;
            });
        }

        public void OnClicked()
        {
            if (Click != null)
            {
                Click();
            }
        }
        
        private void OnDestroy()
        {
            if (_resource != null)
            {
                _resource.Dispose();
            }
            _resource = null;
            // Drops all subscribers, so a destroyed element no longer keeps tooltip handlers
            // alive.
            Click = null;
        }
    }
}
