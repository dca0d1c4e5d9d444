/*
 * Shows the selected hero and a consumable reward in a popup cell, with three properties bound to
 * the view model. Setting an icon name asks the resource storage for a sprite loader. The sprite
 * is assigned when that loader's asset callback fires. The loaders are kept in fields so that
 * OnDispose can release them. A null hero icon shows the fallback sprite instead of loading one.
 */
using Elravan.Common.Resources;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.GlobalMap
{
    public class TemporaryBuffCellPopupSelectedHero : View<TemporaryBuffCellPopupSelectedHeroViewModel>
    {
        [SerializeField]
        private Image _heroImage;
        [SerializeField]
        private Image _resourceImage;
        [SerializeField]
        private Text _resourceAmountText;
        [SerializeField]
        private Sprite _unknownHeroSprite;

        private IResource<Sprite> _heroIconLoader;
        private IResource<Sprite> _consumableIconLoader;

        private string _heroIcon;
        private string _consumableIcon;

        public string HeroIcon
        {
            get => _heroIcon;
            set
            {
                _heroIcon = value;
                if (value == null)
                {
                    // The existing hero loader is left in place, so OnDispose still releases it.
                    _heroImage.sprite = _unknownHeroSprite;
                    return;
                }

                _heroIconLoader = ResourceStorage.Instance.Get<Sprite>(value);
                _heroIconLoader.GetAsset(sprite => { _heroImage.sprite = sprite; });
            }
        }

        public string ConsumableIcon
        {
            get => _consumableIcon;
            set
            {
                _consumableIcon = value;
                _consumableIconLoader = ResourceStorage.Instance.Get<Sprite>(value);
                _consumableIconLoader.GetAsset(sprite => { _resourceImage.sprite = sprite; });
            }
        }

        public string ConsumableAmountText
        {
            get => _resourceAmountText.text;
            // The amount is stored only in the Text component, and the getter reads it back from
            // there.
            set => _resourceAmountText.text = value;
        }
        
        protected override void PrepareBindings()
        {
            Bind(() => HeroIcon, vm => vm.HeroIcon);
            Bind(() => ConsumableIcon, vm => vm.ConsumableIcon);
            Bind(() => ConsumableAmountText, vm => vm.ConsumableAmountText);
        }
        
        protected override void OnDispose()
        {
            DisposeIconLoader(ref _heroIconLoader);
            DisposeIconLoader(ref _consumableIconLoader);
        }

        /// <summary>
        /// Takes the field by reference so it is cleared after disposal, which makes a second call
        /// a no-op.
        /// </summary>
        private static void DisposeIconLoader(ref IResource<Sprite> loaderRef)
        {
            if (loaderRef == null)
            {
                return;
            }

            loaderRef.Dispose();
            loaderRef = null;
        }
    }
}
