/*
 * Fills one prize cell of the video offer. It checks chest, hero boost consumable, hero parts and
 * resource in that order, and the first non-null choice sets the icon and count. Chest and
 * consumable icons load asynchronously from ResourceStorage, and the handle is disposed in
 * OnDestroy. Resources take a sprite from the local map. Hero parts hide the image and spawn a
 * HeroPartIcon inside it. Init may run again on the same cell, so it re-enables the image and
 * destroys any earlier hero part icon.
 */
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.prizeReward;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class VideoOfferReward : MonoBehaviour
    {
        [SerializeField] Image _image;
        [SerializeField] Text _countText;
        [SerializeField] SpritesMap _spriteMap;
        [SerializeField] GameObject _heroPartIconPrefab;

        /// <summary>
        /// Handle of the loaded icon, kept so OnDestroy can dispose it.
        /// </summary>
        private IResource<Sprite> _resource;

        Elements.HeroPartIcon _heroPartIcon;

        public void Init(PrizeReward prize, ISharedLogic sharedLogic)
        {
            string icon = null;
            var amount = 0;

            _image.enabled = true;
            
            if (_heroPartIcon != null)
            {
                Destroy(_heroPartIcon.gameObject);
                _heroPartIcon = null;
            }

            if (prize.choice.chest != null)
            {
                var chestDef = sharedLogic.Defs.chests[prize.choice.chest.id];
                icon = chestDef.icon;
                amount = prize.choice.chest.count;
            }
            else if (prize.choice.heroBoostConsumable != null)
            {
                var consumDef = sharedLogic.Defs.heroBoostConsumables[prize.choice.heroBoostConsumable.id];
                icon = consumDef.icon;
                amount = prize.choice.heroBoostConsumable.count;
            }
            else if (prize.choice.heroParts != null)
            {
                // amount stays 0 here, so the cell's own count text is hidden; the count is passed
                // to the hero part icon.
                _image.enabled = false;
                _heroPartIcon = _heroPartIconPrefab.InstantiateInParent<Elements.HeroPartIcon>(_image.gameObject.transform);
                var heroIcon = sharedLogic.Defs.heroes[prize.choice.heroParts.id].smallIcon;
                _heroPartIcon.SetIcon(heroIcon, prize.choice.heroParts.count);
                ((RectTransform) _heroPartIcon.transform).anchoredPosition = Vector2.zero;
            }
            else if (prize.choice.resource != null)
            {
                _image.sprite = _spriteMap.GetSprite(prize.choice.resource.id);
                amount = prize.choice.resource.count;
            }

            // Only set for chests and consumables; the sprite arrives in the callback, possibly
            // later.
            if (icon != null)
            {
                _resource = ResourceStorage.Instance.Get<Sprite>(icon);
                _resource.GetAsset(spr => { _image.sprite = spr; });
            }

            // A count of 1 is hidden, while 3 shows "3"; the text is still written either way.
            bool showAmount = amount > 1;
            _countText.gameObject.SetActive(showAmount);
            _countText.text = amount.ToString();
        }
        
        private void OnDestroy()
        {
            _resource?.Dispose();
        }
    }
}
