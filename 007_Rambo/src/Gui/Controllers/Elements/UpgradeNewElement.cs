/*
 * Shows one upcoming-level item as a numbered icon tile and relays clicks through the Click event.
 * The tile's colours and font size come from a serialized style table keyed by entry state. The
 * icon sprite loads through a callback, and the resource handle is kept so it can be released when
 * the tile is destroyed.
 */
using System;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements {
    public class UpgradeNewElement : MonoBehaviour {
        public event Action Click;

        [SerializeField]
        private Text _numberField;
        [SerializeField]
        private Image _back;
        [SerializeField]
        private Image _front;
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private UpgradeNewElementState[] _states;

        private IResource<Sprite> _resource;

        /// <summary>
        /// One inspector-configured style per state type; Init uses the first one whose Type
        /// matches.
        /// </summary>
        [Serializable]
        private struct UpgradeNewElementState {
            public NextLevelItemEntry.StateType Type;
            public int FontSize;
            public Color FontColor;
            public Color BackColor;
            public Color FrontColor;
            public Color IconColor;
        }

        /// <summary>
        /// First throws if no style matches. So _states needs an entry for every state in use, plus
        /// Available when useStateView is false.
        /// </summary>
        public void Init(NextLevelItemEntry entry, bool useStateView) {
            UpgradeNewElementState state = useStateView ? _states.First(s => s.Type == entry.State) : 
                _states.First(s => s.Type == NextLevelItemEntry.StateType.Available);
            _numberField.text = entry.Label;
			_numberField.fontSize = state.FontSize;
			_numberField.color = state.FontColor;
			_back.color = state.BackColor;
			_front.color = state.FrontColor;
			_resource = ResourceStorage.Instance.Get<Sprite>(entry.IconId);
            // Styling runs in the callback even when no sprite arrives, so the prefab sprite stays
            // but size, colour and scale are still applied.
            _resource.GetAsset((sprite) => {
                if (sprite != null) {
                    _icon.sprite = sprite;
                }
                _icon.SetNativeSize();
                _icon.color = state.IconColor;
                _icon.transform.localScale = Vector3.one * entry.IconScale;
            });
        }

        public void OnClicked() {
            if (Click != null) {
                Click();
            }
        }

        /// <summary>
        /// Releases the held sprite resource and drops click listeners.
        /// </summary>
        private void OnDestroy() {
            if (_resource != null) {
                _resource.Dispose();
            }
            _resource = null;
            Click = null;
        }
    }
}
