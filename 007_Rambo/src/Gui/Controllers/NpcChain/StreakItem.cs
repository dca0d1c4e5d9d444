/*
 * Fills one streak reward tile. Init gives a received tile the selected sprite and colors, then
 * shows a single reward chosen by a fixed category order, then writes the wins count and the
 * points label. Only the first entry of the chosen category is displayed. Dispose releases the
 * sprite loader if one is held, and OnDestroy calls it.
 */
using System;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class StreakItem : MonoBehaviour, IDisposable
    {
        [SerializeField]
        private Text _winsCountValue;
        [SerializeField]
        private Text _pointsValue;
        [SerializeField]
        private AnimatedHeroStars _heroStars;
        [SerializeField]
        private RewardElement _rewardElement;
        [SerializeField]
        private WorkshopAbilitiesCardElement _abilitiesElement;

        [SerializeField]
        private ColorsMap _colorsMap;
        [SerializeField]
        private Sprite _selectedPlaceSprite;

        [SerializeField]
        private Image _placeBack;
        [SerializeField]
        private Image _itemBack;

        private IResource<Sprite> _spriteLoader;

        public void Init(ISharedLogic logic, lanvetor.rambo.defData.ChainEventRewardDef def, float resourceRewardMultiplier, SpritesMap spritesMap, int streakCount, bool recieved)
        {
            // When the definition has no points, the label shows "+0".
            var pointsValue = def.points.HasValue ? def.points.Value : 0;

            if (recieved)
            {
                _placeBack.sprite = _selectedPlaceSprite;
                _placeBack.color = _colorsMap["selectedPlace"];
                _itemBack.color = _colorsMap["selectedBody"];
            }

            // Default scale for every category. Chests reset it to full size below.
            _rewardElement.SetScale(0.8f);
            // Categories are tested in the order heroes, hero parts, chests, refill, consumables,
            // resources, abilities. The first non-null one is used even if later ones are also
            // set.
            if (def.heroes != null)
            {
                var hero = def.heroes.First();
                _heroStars.gameObject.SetActive(true);
                // The star count is the hero's fusion counter, or 1 when it is absent.
                _heroStars.Init(hero.boost.fusionCounter.HasValue ? hero.boost.fusionCounter.Value : 1, TextAnchor.UpperCenter, new Vector2(13, 13));
                _rewardElement.Init(logic.Defs.heroes[hero.defId].smallIcon, 1);
                _rewardElement.ShowIconBackground(true);
            }
            else if (def.heroParts != null)
            {
                var heroPart = def.heroParts.First();
                _rewardElement.Init(logic.Defs.heroes[heroPart.Key].icon, heroPart.Value);
            }
            else if (def.chests != null)
            {
                var chest = def.chests.First();
                _rewardElement.Init(logic.Defs.chests[chest.Key].icon, chest.Value);
                _rewardElement.SetScale(1f);
            }
            else if (def.refill.HasValue)
            {
                var refillCount = def.refill.Value;
                var sprite = spritesMap["refill"];
                _rewardElement.Init(sprite, refillCount, 0.8f, Formatter.SplitNumber);
            }
            else if (def.consumables != null)
            {
                // An empty consumables or resources collection returns here, so SetupItem is
                // skipped and the wins and points texts keep their previous values.
                if (def.consumables.Count <= 0)
                    return;

                _rewardElement.Init(logic.Defs.heroBoostConsumables[def.consumables.First().Key].icon, def.consumables.First().Value);
            }
            else if (def.resources != null)
            {
                if (def.resources.Count <= 0)
                    return;
                var res = def.resources.First();
                // The amount is scaled and then truncated: 7 with multiplier 1.5 gives 10.5, which
                // is shown as 10.
                _rewardElement.Init(spritesMap[res.Key], (int)(res.Value * resourceRewardMultiplier));
            }
            else if (def.heroAbilities != null)
            {
                var ability = def.heroAbilities.First();
                _abilitiesElement.gameObject.SetActive(true);
                _abilitiesElement.Init(logic, ability.defId, ability.level);
                _abilitiesElement.SetQuantity(ability.count);
                // Abilities use their own card element, so the generic reward element is hidden.
                _rewardElement.gameObject.SetActive(false);
            }

            SetupItem(streakCount, pointsValue);
        }
        
        private void SetupItem(int streakCount, int pointsValue)
        {
            _winsCountValue.text = "npcchain_streak_item_wins_count".THashAutoLocalize(streakCount);
            _pointsValue.text = string.Format("+{0}", pointsValue.SplitNumber());
        }

        private void OnDestroy()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (_spriteLoader != null)
                _spriteLoader.Dispose();

            _spriteLoader = null;
        }
    }
}
