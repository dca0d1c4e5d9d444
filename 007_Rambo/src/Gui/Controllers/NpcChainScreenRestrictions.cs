/*
 * Shows an event chain's battle restrictions: the minimum hero stars and level, the units allowed
 * and the actions allowed. Init first clears and hides everything. Each of its steps then fills
 * one section from the shared logic queries, or turns that section and its label off when there is
 * nothing to show. ClearAndHide turns every section back on, so a later Init starts with all
 * sections visible, and it leaves the root inactive until Init's last step.
 */
using System;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using lanvetor.rambo.defData;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class NpcChainScreenRestrictions : MonoBehaviour
    {
        [SerializeField] private AnimatedHeroStars _stars;
        [SerializeField] private Text _levelRestrictionValue;
        [SerializeField] private RectTransform _unitsContainer;
        [SerializeField] private RectTransform _actionsContainer;
        [SerializeField] private RectTransform _heroesContainer;
        [SerializeField] private RewardElement _unitItemPrefab;
        [SerializeField] private RewardElement _actionItemPrefab;
        [SerializeField] private Text _unitsLabel;
        [SerializeField] private Text _heroLabel;
        [SerializeField] private Text _actionsLabel;

        private string _eventId;
        private SharedLogic.ISharedLogic _logic;

        public void Init(SharedLogic.ISharedLogic logic, string eventId)
        {
            // Restores the sections hidden by a previous Init, because the steps below can only
            // turn sections off.
            ClearAndHide();
            _eventId = eventId;
            _logic = logic;
            var restrictionRecords = _logic.Queries.NpcChain.GetEventBattleRestriction(_eventId);
            InitHeroRequirements(restrictionRecords);
            InitAvailableUnits();
            InitAvailableActions();
            
            // ClearAndHide left the root inactive. This call pairs a filter on active children
            // with a callback that turns the root back on.
            gameObject.transform.GetChildren(go => go.activeSelf, _ => gameObject.SetActive(true));
        }

        public void ClearAndHide()
        {
            // Only active children are removed, and inactive children stay in the containers.
            _unitsContainer.RemoveAllChildren(z => z.gameObject.activeSelf);
            _actionsContainer.RemoveAllChildren(z => z.gameObject.activeSelf);

            _unitsContainer.gameObject.SetActive(true);
            _unitsLabel.gameObject.SetActive(true);
            _actionsContainer.gameObject.SetActive(true);
            _actionsLabel.gameObject.SetActive(true);
            _heroesContainer.gameObject.SetActive(true);
            _heroLabel.gameObject.SetActive(true);
            _stars.gameObject.SetActive(true);
            _levelRestrictionValue.gameObject.SetActive(true);

            gameObject.SetActive(false);
        }

        void InitAvailableUnits()
        {
            // Units marked hidden are left out of both the count comparison and the list, and a
            // null hidden flag counts as visible.
            var defs = _logic.Defs.units.Where(z => !(z.Value.hidden ?? false)).ToList();
            var availableDefIds = _logic.Queries.NpcChain.GetAvailableUnits(_eventId);
            
            // Equal counts hide the whole unit section instead of listing every unit.
            if (defs.Count == availableDefIds.Length)
            {
                _unitsContainer.gameObject.SetActive(false);
                _unitsLabel.gameObject.SetActive(false);
                return;
            }
            
            foreach (var def in defs)
            {
                // Icons are added in the order of the defs collection, keeping only the ids the
                // query returned.
                if (!availableDefIds.Contains(def.Key))
                    continue;
                
                var item = _unitItemPrefab.gameObject.InstantiateInParent<RewardElement>(_unitsContainer, false);
                item.Init(def.Value.icon, 0);
            }
        }
        
        void InitAvailableActions()
        {
            var availableActions = _logic.Queries.NpcChain.GetAvailableActions(_eventId);
            
            // This query is deferred; it is evaluated only in the loop below, after the early
            // return check.
            var actionDefs = _logic.Defs.actions
                .Where(z => availableActions.Contains(z.Key));
            
            // The section appears only if at least one forbidden action has an icon; forbidden
            // actions without icons don't count.
            if (_logic.Queries.NpcChain.GetForbiddenActions(_eventId).Count(z => !string.IsNullOrEmpty(_logic.Defs.actions[z].icon)) <= 0)
            {
                _actionsContainer.gameObject.SetActive(false);
                _actionsLabel.gameObject.SetActive(false);
                return;
            }

            foreach (var def in actionDefs)
            {
                // Allowed actions without an icon get no entry.
                if (string.IsNullOrEmpty(def.Value.icon))
                    continue;

                var item = _actionItemPrefab.gameObject.InstantiateInParent<RewardElement>(_actionsContainer, false);
                item.Init(def.Value.icon, 0);
            }
        }
        
        void InitHeroRequirements(NpcChainRestrictionRecord restrictionRecords)
        {
            int stars = 0;
            int levelRequire = 0;

            // Across all hero restrictions the largest value wins: restrictions with levels 5 and
            // 9 give levelRequire 9.
            if (restrictionRecords?.heroRestrictions != null)
            {
                foreach (HeroRestrictionDef hero in restrictionRecords.heroRestrictions)
                {
                    if (hero.HeroLevelGreaterThanRestriction != null)
                    {
                        levelRequire = Math.Max(levelRequire, hero.HeroLevelGreaterThanRestriction.level);
                    }

                    if (hero.HeroRankGreaterThanRestriction != null)
                    {
                        stars = Math.Max(stars, hero.HeroRankGreaterThanRestriction.rank);
                    }
                }
            }

            // Zero means there is no rank requirement, so the stars are hidden.
            if (stars != 0)
            {
                _stars.Init(stars, TextAnchor.MiddleLeft);
            }
            else
            {
                _stars.gameObject.SetActive(false);
            }

            if (levelRequire != 0)
            {
                // The restriction is greater-than, so the shown level is one above it: a
                // levelRequire of 9 displays 10.
                _levelRestrictionValue.text =
                    "boost_hero_dialog_progress_level".Localize(levelRequire + 1);
            }
            else
            {
                _levelRestrictionValue.gameObject.SetActive(false);
            }

            // With neither requirement, the hero section and its label are hidden too.
            if (levelRequire == 0 && stars == 0)
            {
                _heroesContainer.gameObject.SetActive(false);
                _heroLabel.gameObject.SetActive(false);
            }
        }
    }
}
