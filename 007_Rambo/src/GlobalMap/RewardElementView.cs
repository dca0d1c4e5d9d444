/*
 * Displays one reward element from a RewardAppearanceViewModel. PrepareBindings ties view model
 * properties to write-only private properties whose setters update the icon, count text and bonus
 * widgets. Icons come from the serialized sprite map when it has them and otherwise load
 * asynchronously from resource storage, and the loaded handle is released on dispose. The row and
 * box prefabs are registered against the Type values.
 */
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Utils;
using Rambo.Gui.Controllers;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.GlobalMap
{
    [Resource("Gui/GlobalMap/RowRewardElementView", (int) RewardElementView.Type.Row)]
    [Resource("Gui/GlobalMap/BoxRewardElementView", (int) RewardElementView.Type.Box)]
    public sealed class RewardElementView : GuiView<RewardAppearanceViewModel>
    {
        [SerializeField]
        private Image _icon;

        [SerializeField]
        private Text _countText;

        [SerializeField]
        private Text _bonusText;

        [SerializeField]
        private SpritesMap _map;

        [SerializeField]
        private ButtonHelpTooltip _tooltip;

        [SerializeField]
        private Image _background;

        private IResource<Sprite> _loadableSprite;

        /// <summary>
        /// The getters return default; these properties only serve as binding targets, and their
        /// setters do the work.
        /// </summary>
        private string Icon
        {
            get => default;
            set => SetIcon(value);
        }

        private int Count
        {
            get => default;
            set => _countText.text = Formatter.SplitNumber(value);
        }

        private bool CountAvailable
        {
            get => default;
            set => _countText.gameObject.SetActive(value);
        }

        private int BonusText
        {
            get => default;
            set
            {
                // Shows "+N" for a positive bonus and hides the text for zero or less.
                _bonusText.text = "+" + value;
                _bonusText.gameObject.SetActive(value > 0);
            }
        }

        public Color CountColor
        {
            get => _countText.color;
            set => _countText.color = value;
        }

        public bool BackgroundVisible
        {
            get => _background.enabled;
            set => _background.enabled = value;
        }

        private LocalizedString BonusToolTip
        {
            get => default;
            set => _tooltip.SetText(value);
        }

        protected override void PrepareBindings()
        {
            this.Bind(() => Icon, vm => vm.Icon);
            this.Bind(() => Count, vm => vm.Count);
            this.Bind(() => CountAvailable, vm => vm.CountAvailable);

            // Bonus text and tooltip are bound only when the prefab assigns them, so variants
            // without these widgets still work.
            if (_bonusText != null) this.Bind(() => BonusText, vm => vm.Bonus);
            if (_tooltip != null) this.Bind(() => BonusToolTip, vm => vm.BonusToolTip);
        }

        private void SetIcon(string iconId)
        {
            // A sprite from the map is used at once; otherwise the sprite is loaded and assigned
            // in the callback, possibly after this method has returned.
            Sprite sprite = _map[iconId];
            if (sprite != null)
            {
                _icon.sprite = sprite;
                return;
            }

            _loadableSprite = ResourceStorage.Instance.Get<Sprite>(iconId);
            if (_loadableSprite != null)
            {
                _loadableSprite.GetAsset((sprite) => { _icon.sprite = sprite; });
            }
        }

        protected override void OnDispose()
        {
            if (_loadableSprite != null)
            {
                // Releases the asynchronously loaded sprite handle; sprites taken from the map
                // need no release.
                _loadableSprite.Dispose();
            }

            base.OnDispose();
        }

        public enum Type
        {
            Row = 0,
            Box = 1
        };
    }
}
