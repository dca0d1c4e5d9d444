/*
 * Base for pre-battle preview screens. Init wires the attack button to the subclass's
 * OnAttackButtonClicked, puts ScreenMain into preview mode with the enemy info, and fills the
 * labels and attack cost. It then builds the reward panel and the unit panel. Rewards combine the
 * BattleRewardAtStake with GetWinRating, and each resource's bonus figure comes from
 * GetTotalResources minus the reward. Squads come from GetSquads and are laid out left to right.
 * Subclasses override these virtual hooks. Dispose turns preview mode off, and the Android back
 * button acts like the home button.
 */
namespace Rambo.Gui.Controllers.PreviewScreens
{
    using Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens;
    using Models;
    using Elravan.Locale;
    using Rambo.Utils;
    using lanvetor.rambo.defData;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(ScreenCellPreview))]
    [RequireComponent(typeof(ScreenRevengePreview), typeof(ScreenForeignPreview))]
    [RequireComponent(typeof(ScreenClanPreview), typeof(ScreenClanWarFirstPeriodPreview))]
    public abstract class ScreenPreview : GuiController
    {
        [SerializeField]
        protected LocalScreenBackButton _homeButton;

        [SerializeField]
        protected Button _attackButton;
        [SerializeField]
        private Text _attackButtonLabel;
        [SerializeField]
        private Text _attackPriceLabel;

        [SerializeField]
        private Text _unitsHeader;
        [SerializeField]
        protected RectTransform _unitsContainer;
        [SerializeField]
        private GameObject _unitItemPrefab;

        [SerializeField]
        private SpritesMap _spritesMap;

        [SerializeField]
        private GameObject _rewardsContainer;
        [SerializeField]
        private GameObject _rewardItemsContainer;
        [SerializeField]
        private GameObject _rewardItemPrefab;
        [SerializeField]
        private GameObject _reputationItemPrefab;

        [SerializeField]
        private GameObject _chanceContainer;
        [SerializeField]
        private GameObject _guaranteedContainer;
        [SerializeField]
        private GameObject _chestItemPrefab;
        [SerializeField]
        private GameObject _heroPartItemPrefab;
        [SerializeField]
        private GameObject _heroPartIconPrefab;

        /// <summary>
        /// Static, so the value is shared by all preview screens rather than kept per instance.
        /// </summary>
        protected static string _id;
        protected static Type _lastScreenPrivewType;


        public static Type LastScreenPrivewType()
        {
            return _lastScreenPrivewType;
        }

        public virtual void Reinit()
        {
        }

        protected void Init(string enemyName, int? enemyLevel, int? enemyRating, lanvetor.rambo.gameData.BattleRewardAtStake reward)
        {
            // A new event replaces onClick, so repeated Init calls don't stack attack handlers.
            var button = new Button.ButtonClickedEvent();
            button.AddListener(OnAttackButtonClicked);
            _attackButton.onClick = button;

            _guiManager.TryGet<ScreenMain>(screen =>
            {
                screen.SetPreviewMode(true, enemyName, enemyLevel, enemyRating, _spritesMap.GetSprite("level_preview"));
            });

            _unitsHeader.text = Locale.TryGet("available_units") + ":";
            _attackButtonLabel.text = Locale.TryGet("start_battle");
            _attackPriceLabel.text = Formatter.SplitNumber(_dataCenter.PlayerModel.AttackCost);
            SetupReward(reward);
            SetupUnits();

            _guiManager.TryGet<ScreenMain>(mainScreen => mainScreen.HideInfoPanelsButtons());
            _guiManager.TryGet<ScreenCarrierMain>(mainCarrierScreen => mainCarrierScreen.DestroyWarPanel());
        }

        private void SetupReward(lanvetor.rambo.gameData.BattleRewardAtStake reward)
        {
            var rating = GetWinRating();

            // A reward panel needs a non-null resources list even when only rating is won. Empty
            // resources with rating 5 shows the panel; null resources hides it whatever the
            // rating.
            var hasReward = reward != null && reward.resources != null && (reward.resources.Count > 0 || rating > 0);

            _rewardsContainer.gameObject.SetActive(hasReward);
            if (!hasReward)
            {
                return;
            }

            var rewardResource = PlayerResources.Create(reward.resources);

            var totalResources = GetTotalResources();
            // For each kind, total minus reward is what gets shown as the item's bonus.
            var freeResources = totalResources - rewardResource;

            var availableResourceKinds = _dataCenter.PlayerModel.GetAvailableResources();
            foreach (var resource in rewardResource.GetDataSorted())
            {
                // Resource kinds the player doesn't have available are left out of the panel.
                if (!availableResourceKinds.Contains(resource.Key))
                {
                    continue;
                }

                var ownCount = freeResources.GetResource(resource.Key);
                CreateRewardItemView(resource.Key, resource.Value, ownCount);
            }

            if (rating > 0)
            {
                // The rating uses the "rating" sprite key and a bonus of 0, so it gets no tooltip.
                CreateRewardItemView("rating", rating, 0);
            }

            if (reward.reputation != null)
            {
                foreach (var kvp in reward.reputation)
                {
                    // Each reputation key doubles as the sprite key; no bonus, so no tooltip.
                    CreateRewardItemView(kvp.Key, kvp.Value, 0, RewarditemType.Reputation);
                }
            }
        }

        protected virtual int GetWinRating()
        {
            return _logic.Queries.GetWinRating(null);
        }

        protected virtual PlayerResources GetTotalResources()
        {
            return null;
        }

        private void CreateRewardItemView(string icon, int value, int bonus, RewarditemType type = RewarditemType.Default)
        {
            // Reputation is the enum's 0 value, which is why the parameter default names Default
            // explicitly.
            var prefab = type == RewarditemType.Reputation ? _reputationItemPrefab : _rewardItemPrefab;
            var item = prefab.InstantiateInParent<PreviewRewardItem>(_rewardItemsContainer.transform, false);
            item.Init(_spritesMap.GetSprite(icon), value, bonus, GetDetailedBonusTooltipText(value, bonus));
        }

        /// <summary>
        /// Joins runes and vip bonuses
        /// </summary>
        private string GetDetailedBonusTooltipText(int value, int bonus)
        {
            // A bonus of 0 or less gives no tooltip at all.
            if (bonus <= 0)
            {
                return null;
            }

            var sb = new StringBuilder();
            var bonusLeft = (double)bonus;

            var multipliers = _logic.Queries.GetHeroesMultipliers();
            if (multipliers.Any())
            {
                sb.AppendLine(Locale.TryGet("hero_skill_bonuses_tooltip"));
            }

            // Each hero's share is value times its multiplier, and whatever bonus remains goes to
            // the league line. For example, value 100, bonus 25 and {"3": 0.1} give a hero line of
            // 10 and a league line of 15. Keys that don't parse as ints are skipped and their
            // share stays in the remainder.
            foreach (var kvp in multipliers)
            {
                int heroId;
                if (!int.TryParse(kvp.Key, out heroId))
                {
                    continue;
                }
                // The parsed key is used directly as the index into the player's heroes.
                var hero = _dataCenter.Data.self.heroes[heroId];
                var heroDef = _logic.Defs.heroes[hero.defId];

                var detailedBonus = value * kvp.Value;
                bonusLeft -= detailedBonus;

                sb.AppendLine(Locale.TryGet("screenpreview_bonus_tooltip_element_format", Locale.TryGet(heroDef.name), detailedBonus));
            }

            if (bonusLeft > 0)
            {
                sb.AppendLine(Locale.TryGet("screenpreview_bonus_tooltip_element_format", Locale.TryGet("league_resource_bonus_tooltip"), bonusLeft));
            }

            // Trim drops the trailing newline left by the last AppendLine.
            return sb.ToString().Trim();
        }

        protected virtual void SetupUnits()
        {
            // An inactive container gets no items and keeps its size.
            if (!_unitsContainer.gameObject.activeSelf)
            {
                return;
            }

            const float UNIT_INTERVAL = 3;

            var offset = 0.0f;
            var height = 0.0f;

            var squads = GetSquads();

            foreach (var squad in squads)
            {
                // Empty squads are skipped without leaving a gap.
                if (squad.IsEmpty())
                {
                    continue;
                }

                var element = _unitItemPrefab.InstantiateInParent<Gui.Controllers.Elements.PreviewSquadElement>(_unitsContainer, false);

                element.transform.localPosition = new Vector3(offset, 0);

                var rt = element.transform as RectTransform;
                // Items are placed at the running offset plus a 3-unit gap. For three 80-wide
                // items, the x positions are 0, 83 and 166, and the container width becomes 249,
                // trailing gap included.
                offset += rt.sizeDelta.x + UNIT_INTERVAL;
                height = Mathf.Max(height, rt.sizeDelta.y);

                string unitIcon = null;
                if (squad.defId != null && _dataCenter.Defs.units.ContainsKey(squad.defId))
                {
                    unitIcon = _dataCenter.Defs.units[squad.defId].smallIcon;
                }

                string heroIcon = null;
                var isDead = false;
                if (squad.heroId != null)
                {
                    // heroId is cast to int to index the heroes model.
                    var hero = _dataCenter.HeroesModel.Heroes[(int)squad.heroId];
                    heroIcon = hero != null ? hero.Def.smallIcon : null;

                    // Death is only shown when _useDeadHeroes is false. That is the default, so
                    // subclasses returning true display every hero as alive.
                    if (hero != null && !_useDeadHeroes)
                    {
                        isDead = hero.Dead;
                    }
                }

                element.Init(heroIcon, unitIcon, squad.count, isDead);
            }

            _unitsContainer.sizeDelta = new Vector2(offset, height);
        }

        protected enum RewarditemType
        {
            Reputation = 0,
            Default
        }

        protected abstract void OnAttackButtonClicked();

        protected virtual bool _useDeadHeroes { get { return false; } }

        protected virtual IEnumerable<SquadModel> GetSquads()
        {
            return _dataCenter.SquadsModel.Squads.Values;
        }

        public override void Dispose()
        {
            _guiManager.TryGet<ScreenMain>(screen =>
            {
                // Preview mode is switched off before the base disposal runs.
                screen.SetPreviewMode(false, null, 0);
            });

            base.Dispose();
        }

        public override bool OnAndroidBackButton()
        {
            // Back behaves exactly like pressing the home button and returns true.
            _homeButton.OnClick();
            return true;
        }
    }
}
