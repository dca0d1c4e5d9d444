/*
 * Drives the fusion tab of the hero boost dialog for the selected hero. It lists the consumables
 * the next fusion level needs, shows current and next-level health, DPS and skill gain, prices the
 * fusion in bucks, and runs it through the shared logic commands. UpdateFuseContent is the entry
 * point: it resets _currentFuseState, then UpdateFuseElements can move it to NoMaterials or
 * LowLevel and clear the button flag it receives by ref. UpdateFuseResult reads the state to
 * decide whether next-level values are shown. The same state later picks the content of the
 * blocked-fusion tooltip, whose handler Init attaches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Gui;
using Elravan.Locale;
using evtedor;
using Rambo.Extension;
using Rambo.Fx.Chest;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Data;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Tools;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// _heroId, _logic, _dataCenter, _guiManager and IsHeroDefined come from
    /// HeroBoostDialogContent; this class only fills in the fusion tab.
    /// </summary>
    public class HeroFuseController : HeroBoostDialogContent
    {
        [SerializeField]
        private GameObject _fuseResult;
        [SerializeField]
        private PriceElement _fusePriceElement;
        [SerializeField]
        private Transform _fuseItemsContainer;
        [SerializeField]
        private GameObject _fuseItemPrefab;
        [SerializeField]
        private GameObject _fuseButton;
        [SerializeField] private Text _fuseLockedDescriptionText;
        [SerializeField] private ScrollRect _fuseScrollRect;
	    
        //left side
        [SerializeField]
        private TextValuesAssigner _healthRise;
        [SerializeField]
        private TextValuesAssigner _damageRise;
        [SerializeField] private Text _skillRiseDescText;
        [SerializeField] private Color _skillColor;

        /// <summary>
        /// One row per required consumable; the whole list is destroyed and rebuilt on every
        /// refresh, never updated in place.
        /// </summary>
        private List<BoostHeroDialogFuseElement> _fuseElements;
        /// <summary>
        /// Recomputed on each UpdateFuseContent. MaxFuse is set first; LowLevel is checked after
        /// NoMaterials, so a hero short on both level and materials ends as LowLevel.
        /// </summary>
        private FuseState _currentFuseState = FuseState.CanFuse;
        public enum FuseState
        {
            CanFuse,
            LowLevel,
            MaxFuse,
            NoMaterials
        }

        private HeroDisabler _heroDisabler;
        [SerializeField] public ButtonHelpTooltip _fuseDisabledTooltip;

        public override void InitContent(int HeroId)
        {
            UpdateFuseContent(HeroId);
        }

        public override void SetEnv(int heroId, IGuiManager guiManager, IDataCenter data, ISharedLogic logic, HeroSelectionDialog heroSelectionDialog)
        {
            _heroDisabler = new FuseTabHeroDisabler(data, logic);
            base.SetEnv(heroId, guiManager, data, logic, heroSelectionDialog);
        }

        public override HeroDisabler GetHeroDisabler()
        {
            return _heroDisabler;
        }
        
        /// <summary>
        /// Passed to each row's Init and fills that row's tooltip. For a material that cannot be
        /// crafted, the tooltip action only closes the boost dialog. For a craftable one, it jumps
        /// to the workshop's Craft tab for this material.
        /// </summary>
        private void OnFuseElementSelect(BoostHeroDialogFuseElement element, BoostHeroNotAvailableTooltip fuseTooltip)
        {
            var consumableDef = _logic.Defs.heroBoostConsumables[element.DefId];
            var craftable = _logic.Queries.IsCraftable(element.DefId);
            if (!craftable)
            {
                Action onCollectClick = () =>
                {
                    _guiManager.TryGet<BoostHeroDialog>(dialog => dialog.Close());
                };

                fuseTooltip.Init(consumableDef.name.Localize(), onCollectClick, "get_fuse_material_fighting".Localize());
            }
            else
            {
                Action onNotAvailableClick = ()=>
                {
                    TransitHandler.GoToWorkshop<BoostHeroDialog>(_dataCenter, _guiManager, element.DefId,
                        WorkshopDialog.WorkshopTabs.Craft);
                };
               
                fuseTooltip.Init(consumableDef.name.Localize(), onNotAvailableClick, "get_fuse_material_crafting".Localize());
            }
        }
        
        /// <summary>
        /// The button starts enabled only for a defined, non-disabled hero; UpdateFuseElements may
        /// then switch it off. The button and the blocked tooltip are set last, so they see the
        /// final flag and state.
        /// </summary>
        public void UpdateFuseContent(int heroId)
        {
            _currentFuseState = FuseState.CanFuse;
            _heroId = heroId;
            var heroDisabler = GetHeroDisabler();
            bool isButtonActive = IsHeroDefined && !heroDisabler.IsDisabled(heroId);

            _fuseResult.gameObject.SetActive(IsHeroDefined);
            if (IsHeroDefined)
            {
                var hero = _logic.Data.self.heroes[_heroId];
                // heroFuses is indexed by the next level (fusionCounter + 1), so the last index is
                // the cap; with 5 entries a counter of 4 means MaxFuse.
                if (hero.fusionCounter == _logic.Defs.heroFuses.Length - 1)
                    _currentFuseState = FuseState.MaxFuse;
                
                // The locked description appears only when the disabler blocks the hero and the
                // hero is also at max fusion.
                _fuseLockedDescriptionText.gameObject.SetActive(heroDisabler.IsDisabled(heroId) && _currentFuseState == FuseState.MaxFuse);
                // The disabler may return null, so the default parameters supply the reason text.
                var description = heroDisabler.GetDisabledHeroCardParams(heroId) ?? DisabledHeroCardParams.Default;
                _fuseLockedDescriptionText.text = (string) description.DisableReason;
            }
            else
            {
                _fuseLockedDescriptionText.gameObject.SetActive(false);
            }
            UpdateFuseElements(ref isButtonActive);
            UpdateFuseResult();
            _fuseButton.SetActive(isButtonActive);
            
            // Shown in place of the button when fusion is blocked for any reason other than max
            // fusion; a tap reaches OnFuseBlockedClicked once Init has subscribed it.
            _fuseDisabledTooltip.gameObject.SetActive(!isButtonActive && _currentFuseState != FuseState.MaxFuse);
        }

        /// <summary>
        /// Fills the left panel. Each stat array holds the current value and, unless the hero is at
        /// max fusion, a second entry for the next fusion level. The assigners receive one or two
        /// values accordingly.
        /// </summary>
        private void UpdateFuseResult()
        {
            //left side
            if (IsHeroDefined)
            {
                var hero = _logic.Data.self.heroes[_heroId];

                var heroDef = _logic.Defs.heroes[hero.defId];
                var _skillDef = _logic.Defs.heroSkills[heroDef.skillId];

                // A null expertise level is passed as -1 to the stat calculation.
                int expertiseLevel = hero.expertiseLevel.HasValue ? hero.expertiseLevel.Value : -1;
                var stats = _logic.Queries.CalculateHeroStats(hero.defId, hero.level, hero.fusionCounter, expertiseLevel);
                List<string> values = new List<string>();
                values.Add(stats.health.ToString());
                List<string> damages = new List<string>();
                damages.Add(DefTools.CalculateDPS(heroDef, stats.damage).ToString());
                // At max fusion there is no next heroFuses entry, so the next-level stats and the
                // price are skipped.
                if (_currentFuseState != FuseState.MaxFuse)
                {
                    var nextFuseStats = _logic.Queries.CalculateHeroStats(hero.defId, hero.level, hero.fusionCounter + 1, expertiseLevel);
                    values.Add(nextFuseStats.health.ToString());
                    damages.Add(DefTools.CalculateDPS(heroDef, nextFuseStats.damage).ToString());

                    // During the fusion tutorial step the price shows as free, matching FuseHero,
                    // which spends nothing then.
                    if (_logic.Data.self.tutorialStage == ReservedTutorId.HeroFuse)
                    {
                        _fusePriceElement.Init(null, "free".Localize());
                    }
                    else
                    {
                        var fuseDef = _logic.Defs.heroFuses[hero.fusionCounter + 1];
                        int bucksCost = fuseDef.bucksCost;
                        if (_logic.Queries.Heroes.CheckRareHero(hero.defId))
                        {
                            // Rare heroes scale the bucks cost and the cast truncates; for
                            // example, 1000 bucks with a coefficient of 1.5 gives 1500, and 333
                            // with 1.5 gives 499.
                            bucksCost = (int)(bucksCost * _logic.Defs.rareHeroesSettings.rareHeroCoefs.fuseCoef);
                        }
                        // The third argument flags that the player's bucks are below the cost.
                        _fusePriceElement.Init(null, bucksCost, _dataCenter.PlayerModel.Resources["bucks"] < bucksCost);
                    }
                }

                string description = GetSkillProfitDescription(heroDef.skillId);
                // A rare hero's extra skill gain is appended on its own line below the base
                // skill's.
                if (hero.rareSkillId != null)
                {
                    description += "\n";
                    description += GetSkillProfitDescription(hero.rareSkillId);
                }

                _skillRiseDescText.text = description;
                _healthRise.SetValues(values.ToArray());
                _damageRise.SetValues(damages.ToArray());
            }
        }

        /// <summary>
        /// Builds the gain text for the hero's current fusionCounter, using _skillColor for
        /// highlighted parts.
        /// </summary>
        private string GetSkillProfitDescription(string skillId)
        {
            var hero = _logic.Data.self.heroes[_heroId];

            return skillId.GetUpgradeSkillDescription(hero.fusionCounter, _skillColor, _logic);
        }

        /// <summary>
        /// Rebuilds the material rows. It only ever clears enableFuse, never sets it, so the
        /// caller's earlier checks still hold.
        /// </summary>
        private void UpdateFuseElements(ref bool enableFuse)
        {
            if (_fuseElements == null)
            {
                _fuseElements = new List<BoostHeroDialogFuseElement>();
            }
            else
            {
                foreach (var fuseElement in _fuseElements)
                {
                    // Destroy takes effect at the end of the frame, so rows are detached first to
                    // keep them out of the container's layout right away.
                    fuseElement.transform.SetParent(null);
                    Destroy(fuseElement.gameObject);
                }
                _fuseElements.Clear();
            }

            // With no hero selected the rows stay cleared and neither the state nor the flag
            // changes.
            if (_heroId < 0)
                return;
            var hero = _logic.Data.self.heroes[_heroId];
            var requairedConsumables = CollectFuseElements();
            // An empty list counts as enough, so a hero at max fusion (empty list) never becomes
            // NoMaterials.
            if (!EnoughElements(requairedConsumables))
            {
                _currentFuseState = FuseState.NoMaterials;
                enableFuse = false;
            }
            foreach (var requairedConsumable in requairedConsumables)
            {
                var element = _fuseItemPrefab.InstantiateInParent<BoostHeroDialogFuseElement>(_fuseItemsContainer);
                _fuseElements.Add(element);
                element.Init(requairedConsumable, OnFuseElementSelect);
            }

            // Scrolling is only enabled once there are more than four rows.
            _fuseScrollRect.enabled = _fuseElements.Count > 4;
            
            // The hero passes when its level is at least the required level minus one. With a
            // required level of 20, level 18 gives 19 > 18, which is LowLevel; level 19 gives 19 >
            // 19, which is false, so fusion is allowed.
            if (hero.fusionCounter < _logic.Defs.heroFuses.Length - 1 &&
                _logic.Defs.heroFuses[hero.fusionCounter + 1].restriction.heroLevel.level - 1 > hero.level)
            {
                _currentFuseState = FuseState.LowLevel;
                enableFuse = false;
            }
        }

        /// <summary>
        /// Button handler. Outside the tutorial it repeats the cost rule from UpdateFuseResult, so
        /// the shown price and the charged price stay equal only if both are changed together.
        /// </summary>
        public void FuseHero()
        {
            if (_logic.Data.self.tutorialStage == ReservedTutorId.HeroFuse)
            {
                DoFuseHero(_heroId, false);
            }
            else
            {
                var hero = _logic.Data.self.heroes[_heroId];
                var fuseDef = _logic.Defs.heroFuses[hero.fusionCounter + 1];
                int bucksCost = fuseDef.bucksCost;
                if (_logic.Queries.Heroes.CheckRareHero(hero.defId))
                {
                    bucksCost = (int) (bucksCost * _logic.Defs.rareHeroesSettings.rareHeroCoefs.fuseCoef);
                }

                var costs = new PlayerResources();
                costs.SetResource("bucks", bucksCost);
                // When the callback reports that bucks were not enough, DoFuseHero is called with
                // spendReal set to true. The last argument is passed to the spend tool as
                // CloseAllDialogs.
                ResourceSpendTool.Process(costs, _guiManager,
                    _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources,
                    (enough, builders) =>
                    {
                        DoFuseHero(_heroId, !enough);
                    }, _guiManager.CloseAllDialogs);
            }
        }
        
        /// <summary>
        /// The statistics event is created before the command, so ReasonSubType records the
        /// pre-fusion counter. Its data is filled from the hero only in the completion callback.
        /// </summary>
        private void DoFuseHero(int heroId, bool spendReal)
        {
            HeroUpgradeEvent upgradeEvent;
            var hero = _logic.Data.self.heroes[heroId];
            if (StatisticSystem.TryCreateEvent(out upgradeEvent, false))
            {
                upgradeEvent.ReasonType = "Fuse";
                upgradeEvent.ReasonSubType = hero.fusionCounter.ToString();
            }

            // Stores the expertise level shifted by one: null becomes 0 and 2 becomes 3. It is
            // read before fusion for CheckSendExpertiseEvent.
            int prevExpertiseLevel = (hero.expertiseLevel ?? -1) + 1; 
                
            _logic.Commands.FuseHero(heroId, spendReal, () =>
            {
                // TryCreateEvent may not produce an event, so sending is guarded.
                if (upgradeEvent != null)
                {
                    upgradeEvent.SetData(hero);
                    StatisticSystem.SendEvent(upgradeEvent);
                }

                CheckSendExpertiseEvent(prevExpertiseLevel);
                // After the command completes, the tab is refreshed and AddHeroFuseManager is
                // started for the same hero.
                UpdateContent();
                var manager = new AddHeroFuseManager(_logic);
                manager.Init(heroId);
            });
        }

        /// <summary>
        /// Heroes the fusion disabler blocks are flagged for the comparer. A missing id or a
        /// disabler not yet created by SetEnv counts as not blocked.
        /// </summary>
        public override IComparer<ScreenHeroSelectData> GetHeroComparer()
        {
            return new BoostHeroComparer(heroId =>
            {
                return heroId.HasValue && _heroDisabler != null && _heroDisabler.IsDisabled(heroId);
            });
        }

        public void Init()
        {
            // Unsubscribing before subscribing keeps repeated Init calls from attaching the
            // handler twice.
            _fuseDisabledTooltip.OnTooltipCreated -= OnFuseBlockedClicked;
            _fuseDisabledTooltip.OnTooltipCreated += OnFuseBlockedClicked;
        }

        /// <summary>
        /// Chooses the tooltip behaviour from the state left by the last UpdateFuseContent; CanFuse
        /// has no case and does nothing.
        /// </summary>
        private void OnFuseBlockedClicked(HelpTooltipContentBase tooltip)
        {
            var tt = tooltip as BoostHeroNotAvailableTooltip;

            switch (_currentFuseState)
            {
                case FuseState.MaxFuse:
                    // At max fusion there is no tooltip content; the locked text flashes red, and
                    // the coroutine turns it white again after two seconds.
                    _fuseLockedDescriptionText.color = Color.red;
                    StartCoroutine(OnMaxFuseBlockedClicked());
                    break;
                case FuseState.LowLevel:
                    var hero = _logic.Data.self.heroes[_heroId];
                    var fuseDef = _logic.Defs.heroFuses[hero.fusionCounter + 1];
                    // The message includes the required level of the next fusion, and its action
                    // switches the open boost dialog to the Boost tab.
                    tt.Init("hero_boost_dialog_low_level_for_fuse".Localize(fuseDef.restriction.heroLevel.level),
                        () =>
                        {
                            _guiManager.TryGet<BoostHeroDialog>(dialog =>
                            {
                                dialog.Init(_heroId, BoostHeroDialog.DialogTab.Boost);
                            });
                        });
                    break;
                case FuseState.NoMaterials:
                    // The chests dictionary can be null; owning a "medalChest" entry decides which
                    // screen the tooltip action opens.
                    bool hasMedalChest = _logic.Data.self.chests != null && _logic.Data.self.chests.ContainsKey("medalChest");
                    Action onNotAvailableClick = hasMedalChest 
                        ? new Action(() =>
                        {
                            _guiManager.TryGet<BoostHeroDialog>(dialog => dialog.Close());
                            
                            var heroActionData = new HeroActionData()
                            {
                                Type = HeroActionType.Base,
                                MapId = _logic.Data.map.id
                            };

                            // When the chest is owned, the hero select screen opens with this
                            // tab's disabler converted to the older disabler form, then shows that
                            // chest.
                            var heroSelect = _guiManager.TryGetOrCreate<ScreenHeroSelect>(DisplayMode.Screen);
                            heroSelect.Init(heroActionData, true, 
                                null, 
                                false, 
                                HeroDisablerAdapterUtils.GetOldfasionDisabler(GetHeroDisabler()));
                            heroSelect.ShowItem("medalChest");
                        })
                        : new Action(() =>
                        {
                            _guiManager.TryGet<BoostHeroDialog>(dialog => dialog.Close());
                            // Otherwise the premium market opens, pointed at the same chest.
                            _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen).Init(MarketType.Premium, "medalChest");
                        });
                        
                    tt.Init("hero_boost_dialog_not_enought_materials_for_fuse".Localize(),
                        onNotAvailableClick);
                    break;
            }
        }

        private IEnumerator OnMaxFuseBlockedClicked()
        {
            yield return new WaitForSeconds(2);
            _fuseLockedDescriptionText.color = Color.white;
        }
	    
        
        /// <summary>
        /// Returns one entry per material the next fusion level requires for the hero's skill type.
        /// The list is empty at max fusion or when that level lists nothing for the type. It reads
        /// _heroId, so a hero must already be set.
        /// </summary>
        public List<ConsumableEntry> CollectFuseElements()
        {
            List<ConsumableEntry> list = new List<ConsumableEntry>();

            var hero = _logic.Data.self.heroes[_heroId];

            if (hero.fusionCounter >= _logic.Defs.heroFuses.Length - 1)
                return list;

            var heroDef = _logic.Defs.heroes[hero.defId];
            bool isRareHero = _logic.Queries.Heroes.CheckRareHero(hero.defId);
            HeroFuseLevelDef fuseDef = _logic.Defs.heroFuses[hero.fusionCounter + 1];
            var skillType = _logic.Defs.heroSkills[heroDef.skillId].type;

            if (fuseDef.materials.ContainsKey(skillType))
            {
                var consumables = fuseDef.materials[skillType];
                var heroBoostConusmables = _logic.Data.self.heroBoostConsumables;
                var boostesDef = _logic.Defs.heroBoostConsumables;
                foreach (var consumable in consumables)
                {
                    // A missing inventory dictionary or key counts as zero owned.
                    int count = (heroBoostConusmables != null && heroBoostConusmables.ContainsKey(consumable.Key)) ? heroBoostConusmables[consumable.Key] : 0;
                
                    // Rare heroes have the required count scaled and truncated; 3 with a
                    // coefficient of 1.5 gives 4.
                    ConsumableEntry consumableEntry = new ConsumableEntry()
                    {
                        DefId = consumable.Key,
                        IconId = boostesDef[consumable.Key].icon,
                        AvailableCount = count,
                        RequairedCount = isRareHero ? (int)(consumable.Value * _logic.Defs.rareHeroesSettings.rareHeroCoefs.fuseCoef) : consumable.Value
                    };
                
                    list.Add(consumableEntry);
                }
            }
            return list;
        }

        /// <summary>
        /// False as soon as any entry has fewer available than required; an empty list returns
        /// true.
        /// </summary>
        private bool EnoughElements(List<ConsumableEntry> list)
        {
            foreach (var element in list)
            {
                if (element.AvailableCount < element.RequairedCount)
                    return false;
            }
            return true;
        }
    }
}
