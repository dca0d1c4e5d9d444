/*
 * Drives the rare-skill tab of the hero boost dialog: it checks that the chosen hero is a rare
 * hero, lets the player sacrifice selected heroes to buy a rare skill, then shows the rolled but
 * not yet applied skill with options to re-roll it, apply it or discard it. CheckState sets the
 * controller state, and that state picks the tooltip text and whether the hero card glows. Each
 * action goes through a confirmation or purchase dialog and then a shared-logic command. The
 * command's callback refreshes the view through UpdateContent and sends statistic events.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Fx.Chest;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Locales;
using Rambo.Models;
using Rambo.Services.ModelServices;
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
    public class RareSkillController : SacrificeHeroesForStarsController
    {
        [SerializeField] private Image _skillDescImage = null;
        [SerializeField] private GameObject _skillDescGlow = null;
        [SerializeField] private Text _skillDescText = null;
        [SerializeField] private Text _changeSkillPrice = null;

        [SerializeField] ColorsMap _colorsMap;
        public override void SetEnv(int heroId, Services.ViewServices.IGuiManager guiManager, IDataCenter data, ISharedLogic logic, HeroSelectionDialog heroSelectionDialog)
        {
            // Assigned before the base SetEnv call, so the rare-hero disabler is already in place
            // while base setup runs.
            _heroDisabler = new RareHeroDisabler(data);
            base.SetEnv(heroId, guiManager, data, logic, heroSelectionDialog);
        }

        public override void OnTooltipCreated(HelpTooltipContentBase tooltip)
        {
            if (_state == ControllerState.NoSelection)
            {
                (tooltip as BoostHeroNotAvailableTooltip).Init(LocalizationKeys.boost_hero_dialog_select_heroes_hint);
            }

            // An invalid (non-rare) hero gets the rare-hero-needed text, and any other state gets
            // the select-hero hint. GoToNotAvailable is passed along as the tooltip's action.
            var msg = (_state == ControllerState.InvalidHero ? LocalizationKeys.rare_hero_needed :
                LocalizationKeys.boost_hero_dialog_select_hero_hint).Localize();
            (tooltip as BoostHeroNotAvailableTooltip).Init(msg, GoToNotAvailable);
        }

        protected override void GoToNotAvailable()
        {
            // Closes the tooltip first, then asks the boost dialog, if one is open, to run its
            // change-hero flow.
            _disabledTooltip.Hide();
            _guiManager.TryGet<BoostHeroDialog>(dialog => { dialog.OnChangeHeroClicked(); });
        }

        public override void UpdateControllerContent(int heroId, Utils.MetaComparer<int> heroItemsComparer)
        {
            base.UpdateControllerContent(heroId, heroItemsComparer);
            // The rare skill on the hero card glows only while a rolled skill is waiting to be
            // applied.
            _heroSelectionDialog.HeroCard.GlowRareSkill(State == ControllerState.HasNotAppliedData);
        }

        protected override void CheckState()
        {
            // The checks run in order. A non-rare hero stops at InvalidHero. A pending unapplied
            // skill comes next and takes precedence over the sacrifice selection. Only after both
            // does CheckSelection decide the state.
            if (IsHeroDefined)
            {
                Hero hero = _logic.Data.self.heroes[_heroId];

                if (!_logic.Queries.Heroes.CheckRareHero(hero.defId))
                {
                    _state = ControllerState.InvalidHero;
                    return;
                }

                if (hero.notAppliedRareSkill != null)
                {
                    _state = ControllerState.HasNotAppliedData;
                    return;
                }

                CheckSelection();
            }
            else
            {
                _state = ControllerState.NoHero;
            }
        }

        protected override void UpdateApplyDataLayout()
        {
            Hero hero = _logic.Data.self.heroes[_heroId];
            // Needs hero.notAppliedRareSkill to be set, because the pending skill id is the key
            // for both the skill definition and the description text.
            HeroSkillDef rareSkill = _logic.Defs.heroSkills[hero.notAppliedRareSkill];
            _skillDescText.text = hero.notAppliedRareSkill.GetSkillDescription(hero.fusionCounter, false, _logic);
            // The description background is tinted by the skill's type, using the serialized
            // colors map.
            _skillDescImage.color = _colorsMap.GetColor(rareSkill.type);

            int price = GetSkillChangePrice();
            _changeSkillPrice.text = price.ToString();
        }

        /// <summary>
        /// The cost grows with each re-roll. The stored change count (0 when unset) is the index
        /// into rareSkillChangeCosts, so a count of 2 reads the third entry. The count must stay
        /// below the table's length.
        /// </summary>
        private int GetSkillChangePrice()
        {
            Hero hero = _logic.Data.self.heroes[this._heroId];
            int changeCount = 0;
            if (hero.rareSkillChangeNumber.HasValue)
            {
                changeCount = hero.rareSkillChangeNumber.Value;
            }
            return _logic.Defs.rareHeroesSettings.rareSkillChangeCosts[changeCount];
        }

        public void ChangeNewRareSkill()
        {
            var cost = new PlayerResources();
            var price = GetSkillChangePrice();
            // A re-roll is paid only in the "real" resource, at the price for the current change
            // count.
            cost.SetResource("real", price);

            var speedEntry = new SpeedupDialogParameters(LocalizationKeys.rare_skill_tab_title, LocalizationKeys.hero_rare_skill_random_refresh_confirm, cost, () =>
            {
                // Runs only after the speedup dialog confirms the purchase, and the view is
                // refreshed once the command completes.
                _logic.Commands.ChangeRandomRareSkill(_heroId, UpdateContent);
            });
            SpeedupDialog.ConfirmBuy(_dataCenter, _logic, _guiManager, speedEntry);
        }

        public void OnBackButtonClicked()
        {
            SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog(LocalizationKeys.reset_rare_skill_title.Localize(), LocalizationKeys.reset_rare_skill_question.Localize(),
                LocalizationKeys.yes_button.Localize(), LocalizationKeys.no_button.Localize());

            // Answering "no" does nothing, and the pending skill stays. "Yes" drops it and
            // refreshes.
            dialog.OnYesCallback += () =>
            {
                _logic.Commands.ClearNotAppliedRareSkillData(_heroId, UpdateContent);
            };
        }

        public void ApplyNewRareSkill()
        {
            Hero hero = _logic.Data.self.heroes[_heroId];
            // The previous skill and expertise level are read before the command runs, because the
            // callback reads the same hero object after the change. Expertise is stored zero-based
            // with null meaning none: null becomes 0 and 2 becomes 3.
            string prevRareSkill = hero.rareSkillId;
            int prevExpertiseLevel = hero.expertiseLevel.GetValueOrDefault(-1) + 1;
            _logic.Commands.SetRareSkill(_heroId, () =>
            {
                if (StatisticSystem.TryCreateEvent<HeroUpgradeEvent>(out var heroUpgradeEvent))
                {
                    heroUpgradeEvent.SetData(hero);
                    heroUpgradeEvent.ReasonType = "RareSkill";
                    // The subtype is read inside the callback, so it reports the newly applied
                    // skill id.
                    heroUpgradeEvent.ReasonSubType = hero.rareSkillId;
                    StatisticSystem.SendEvent(heroUpgradeEvent);
                }

                CheckSendExpertiseEvent(prevExpertiseLevel);
                UpdateContent();
                // A hero with no earlier rare skill passes an empty string, so the effect manager
                // never receives null.
                ShowRareSkillEffect(prevRareSkill ?? string.Empty);
            });
        }
        
        private void ShowRareSkillEffect(string prevRareSkill)
        {
            // The manager is handed the hero id and the skill the hero had before, so the effect
            // can play the change from the old skill to the new one.
            var manager = new AddRareSkillManager(_logic);
            Hero hero = _logic.Data.self.heroes[_heroId];
            manager.Init(_heroId, prevRareSkill);
        }

        public override void SacrificeHeroes()
        {
            // Nothing happens when no sacrifices are selected or when
            // HasWarHeroesInSelectedSacrifices returns true for the selection.
            if (_selectedSacrifices.Value.Length <= 0)
                return;
            if (HasWarHeroesInSelectedSacrifices(_dataCenter, _guiManager, _selectedSacrifices.Value))
                return;
            
            SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>();
            var heroTarget = _logic.Data.self.heroes[_heroId];
            // The warning names the target hero through a localization key built from its
            // definition name plus "_genitive".
            dialog.InitYesNoDialog(LocalizationKeys.boost_hero_dialog_sacrifice_title.Localize(),
                LocalizationKeys.boost_hero_dialog_warning_heroes_for_rare_skill_selected.Localize(
                    (_logic.Defs.heroes[heroTarget.defId].name + "_genitive").Localize()), LocalizationKeys.ok_button.Localize(),
                LocalizationKeys.cancel_button.Localize());

            dialog.OnYesCallback += DoBuyRareSkill;
        }

        private void DoBuyRareSkill()
        {
            var cost = new PlayerResources();
            var buyCost = GetBuyCost();
            // Only the "bucks" entry of the buy cost is charged, so rareSkillCost must contain
            // that key or the indexer throws.
            cost.SetResource("bucks", buyCost["bucks"]);
            // Once ResourceSpendTool.Process calls back, the callback runs the purchase. The
            // enough flag is inverted and passed to the command, so a shortfall is reported to
            // SacrificeHeroesForRareSkill. CloseAllDialogs is the final argument.
            ResourceSpendTool.Process(cost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost,
                _dataCenter.PlayerModel.Resources,
                delegate (bool enough, bool builders)
                {
                    var hero = _logic.Data.self.heroes[_heroId];
                    // Events are built from each sacrifice's current level and rank before the
                    // command runs, and they are sent only in the completion callback. Level is
                    // reported one-based.
                    var stats = new List<HeroSpentEvent>();
                    foreach (var id in _selectedSacrifices.Value)
                    {
                        var sacrifice = _logic.Data.self.heroes[id];
                        if (StatisticSystem.TryCreateEvent<HeroSpentEvent>(out var heroEvent, false))
                        {
                            heroEvent.ReasonType = "RareSkill";
                            heroEvent.ReasonSubType = hero.defId;
                            heroEvent.HeroId = sacrifice.defId;
                            heroEvent.HeroLevel = sacrifice.level + 1;
                            heroEvent.HeroRank = sacrifice.fusionCounter;
                            stats.Add(heroEvent);
                        }
                    }
                    _logic.Commands.SacrificeHeroesForRareSkill(_heroId, _selectedSacrifices.Value, !enough, () =>
                    {
                        foreach (var heroEvent in stats)
                        {
                            StatisticSystem.SendEvent(heroEvent);
                        }
                        UpdateContent();
                    });
                },
                _guiManager.CloseAllDialogs);
        }

        protected override int GetRequiredStarsCount()
        {
            // The number of stars the sacrifices must add up to comes from the rare-hero settings
            // instead of the base controller's default.
            return _logic.Defs.rareHeroesSettings.rareSkillFuseCost;
        }

        protected override Dictionary<string, int> GetBuyCost()
        {
            return _logic.Defs.rareHeroesSettings.rareSkillCost;
        }

        protected override void ShowNotAvailableText()
        {
            ShowNotAvailable(LocalizationKeys.rare_hero_needed);
        }
    }
}
