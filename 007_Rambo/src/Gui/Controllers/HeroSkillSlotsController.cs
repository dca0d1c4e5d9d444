/*
 * Runs a hero's skill-slot tab: it unlocks a skill slot by sacrificing selected heroes plus a
 * "bucks" cost, rerolls the hero's pending random slot skill for the "real" resource, and places
 * that pending skill into a chosen slot. CheckState picks the tab state from the hero's slot count
 * and whether a pending skill exists. UpdateApplyDataLayout then rebuilds one slot view per
 * configured slot, shows the reroll price with any active sale discount, and starts a delayed
 * glow. Each command's completion callback goes back through UpdateContent or TryUpdateContent, so
 * the layout is rebuilt from fresh hero data after every change.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Configuration;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Tools;
using Rambo.Fx.Chest;
using lanvetor.rambo.gameData;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rambo.Gui.Controllers
{
    public class HeroSkillSlotsController : SacrificeHeroesForStarsController
    {
        [SerializeField] private SkillSlotItem _newSlotSkill;
        [SerializeField] private GameObject     _oldPriceCross;
        [SerializeField] private Text           _newPriceText;
        [SerializeField] private Text           _changeSkillPrice;
        [SerializeField] private GameObject     _skillDescGlow;
        [SerializeField] private GameObject     _discountTag;
        [SerializeField] private Transform      _skillSlotsParent;

        private List<HeroBoostDialogSkillSlotView>  _skillSlots = new List<HeroBoostDialogSkillSlotView>();
        private AddHeroTalantManager                _talentManager;

        public override void SetEnv(int heroId, IGuiManager guiManager, IDataCenter data, ISharedLogic logic, HeroSelectionDialog heroSelectionDialog)
        {
            // This tab's disabler is set before the base call, so any base setup that reads
            // _heroDisabler gets the skills-tab version.
            _heroDisabler = new SkillsTabHeroDisabler(data, logic);

            base.SetEnv(heroId, guiManager, data, logic, heroSelectionDialog);
        }

        protected override void UpdateApplyDataLayout()
        {
            // Stops a GlowButtons coroutine left over from an earlier layout, so it cannot reach
            // slot views destroyed below.
            StopAllCoroutines();
            _skillDescGlow.SetActive(false);

            var hero = Logic.Data.self.heroes[_heroId];
            var notAppliedSkill = hero.notAppliedSlotSkill;
            var skillDef = Logic.Defs.heroSkills[notAppliedSkill.skillId];

            var description = HeroSkillsExtension.GetSkillDescription(notAppliedSkill.skillId, notAppliedSkill.level, true, Logic, false);

            // The maximum level shown is the smaller of the skill's own maximum and
            // maxRandomSkillLevel + 1; for example a skill maximum of 5 with maxRandomSkillLevel 3
            // shows 4.
            _newSlotSkill.SetLayout(description, notAppliedSkill.level, Math.Min(Logic.Queries.GeHeroSkillMaxLevel(notAppliedSkill.skillId, 0), Logic.Defs.commonVariables.maxRandomSkillLevel + 1), skillDef.type);

            int skillSlotsCount = Logic.Defs.skillSlotsSettings.maxSkillSlots;

            // Iterating backwards lets RemoveAt run without shifting entries that have not been
            // visited yet.
            for (int i = _skillSlots.Count - 1; i >= 0; i--)
            {
                Destroy(_skillSlots[i].gameObject);
                _skillSlots.RemoveAt(i);
            }

            for (int i = 0; i < skillSlotsCount; i++)
            {
                // A per-iteration copy is captured by the click lambda, so each button applies to
                // its own slot index.
                var index = i;
                var model = ViewModel.CreateChildViewModel<SkillSlotOnHeroViewModel>();
                model.Init(hero, i);

                var skillSlot = GuiManager.ShowComponent<HeroBoostDialogSkillSlotView>(_skillSlotsParent, model);

                skillSlot.Init(() => ApplySkillToSlot(index));

                _skillSlots.Add(skillSlot);
            }

            _oldPriceCross.gameObject.SetActive(false);
            _newPriceText.gameObject.SetActive(false);

            // During the "skills2" tutorial stage the reroll is free, and neither the discount
            // price nor the glow is shown; ChangeNewSlotSkill skips payment in the same stage.
            if (Logic.Data.self.tutorialStage == "skills2")
                _changeSkillPrice.text = "0";
            else
            {
                int skillChangePrice = GetSkillChangePrice();
                _changeSkillPrice.text = skillChangePrice.ToString();

                int discountedPrice = GetDiscountedSkillChangePrice(skillChangePrice);
                // The crossed-out original and the new price appear only when a sale actually
                // changes the price; for example 100 with a 25% sale shows 100 crossed and 75.
                if (discountedPrice != skillChangePrice)
                {
                    _oldPriceCross.gameObject.SetActive(true);
                    _newPriceText.gameObject.SetActive(true);

                    _newPriceText.text = discountedPrice.ToString();
                }

                _skillDescGlow.SetActive(true);
                StartCoroutine(GlowButtons());
            }

            // The discount tag depends only on whether a sale is active, including during the
            // tutorial stage.
            _discountTag.gameObject.SetActive(_dataCenter.SalesModel.GetActiveSkillRerandomSale() != null);
        }

        private IEnumerator GlowButtons()
        {
            // After one second, every slot view built by the latest layout is told to glow its
            // button.
            yield return new WaitForSeconds(1f);

            for (int i = 0; i < _skillSlots.Count; i++)
            {
                _skillSlots[i].GlowButton();
            }
        }

        private int GetSkillChangePrice()
        {
            Hero hero = Logic.Data.self.heroes[_heroId];

            int changeTimes = 0;
            // A hero with no recorded change count is priced as if it has never rerolled, which
            // uses the first entry of skillChangeCosts.
            if (hero.skillSlotChangeNumber.HasValue) changeTimes = hero.skillSlotChangeNumber.Value;

            // The nth reroll costs skillChangeCosts[n], so the price rises with the number of
            // earlier rerolls.
            return Logic.Defs.skillSlotsSettings.skillChangeCosts[changeTimes];
        }

        private int GetDiscountedSkillChangePrice(int defaultPrice)
        {
            var sale = _dataCenter.SalesModel.GetActiveSkillRerandomSale();
            if (sale != null)
            {
                // The discount is a percentage, and the cast truncates; for example 99 at 15%
                // gives 84.15, which becomes 84.
                return (int)(defaultPrice * (1f - (sale.type.skillRerandom.discount / 100f)));
            }

            return defaultPrice;
        }

        protected override void CheckState()
        {
            // The slot-count check comes first, so a hero with no slots for its fusion counter is
            // invalid even if it holds a pending skill.
            if (IsHeroDefined == true)
            {
                var hero = Logic.Data.self.heroes[_heroId];
                if (Logic.Queries.GetHeroSlotsCount(hero.fusionCounter) == 0)
                {
                    _state = ControllerState.InvalidHero;
                    return;
                }

                if (hero.notAppliedSlotSkill != null)
                {
                    _state = ControllerState.HasNotAppliedData;
                    return;
                }

                // With no pending skill, CheckSelection decides the state from the current
                // sacrifice selection.
                CheckSelection();
            }
            else
            {
                _state = ControllerState.NoHero;
            }
        }

        protected override void GoToNotAvailable()
        {
            // An invalid hero is sent to the Fuse tab to raise its fusion; any other unavailable
            // state asks the dialog to change the hero.
            if (_state == ControllerState.InvalidHero)
            {
                _guiManager.TryGet<BoostHeroDialog>((dialog) => {
                    dialog.Init(_heroId, BoostHeroDialog.DialogTab.Fuse);
                });
            }
            else
            {
                _guiManager.TryGet<BoostHeroDialog>((dialog) => {
                    dialog.OnChangeHeroClicked();
                });
            }
        }

        public override void SacrificeHeroes()
        {
            // Nothing happens when no sacrifice is selected.
            if (_selectedSacrifices.Value.Length > 0)
            {
                // If the selection contains war heroes, the purchase stops before any confirmation
                // dialog opens.
                if (HeroBoostDialogContent.HasWarHeroesInSelectedSacrifices(_dataCenter, _guiManager, _selectedSacrifices.Value))
                    return;

                var dialog = _guiManager.ShowDialog<SimpleDialog>();
                var heroModel = Logic.Data.self.heroes[_heroId];
                dialog.InitYesNoDialog(
                    "boost_hero_dialog_sacrifice_title".Localize(),
                    "boost_hero_dialog_warning_heroes_for_skill_slot_selected".Localize((Logic.Defs.heroes[heroModel.defId].name + "_genitive").Localize()),
                    "ok_button".Localize(),
                    "cancel_button".Localize());

                // The slot is bought only after the player confirms.
                dialog.OnYesCallback += this.DoBuySkillSlot;
            }
        }

        private void DoBuySkillSlot()
        {
            var resources = new PlayerResources();
            var buyCostData = GetBuyCost();
            // Only the "bucks" entry of GetBuyCost is charged, so that dictionary must contain a
            // "bucks" key.
            resources.SetResource("bucks", buyCostData["bucks"]);

            // The enough flag from the spend tool is passed to the command negated; if the spend
            // is cancelled, all dialogs are closed.
            ResourceSpendTool.Process(resources, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources, (enough, builders) =>
            {
                var hero = Logic.Data.self.heroes[_heroId];
                // This label tags each statistic event; for example defId 12 at level 4 with
                // fusion counter 2 gives "12_lvl_5_rank_2".
                var slotSkill = $"{hero.defId}_lvl_{hero.level + 1}_rank_{hero.fusionCounter}";

                // Events are filled from the sacrificed heroes' data before the command runs. They
                // are sent only in the command's completion callback.
                var stats = new List<HeroSpentEvent>();

                foreach (var heroId in _selectedSacrifices.Value)
                {
                    var heroData = Logic.Data.self.heroes[heroId];
                    if (StatisticSystem.TryCreateEvent(out HeroSpentEvent info))
                    {
                        info.ReasonType = "SlotSkill";
                        info.ReasonSubType = slotSkill;
                        info.HeroId = heroData.defId;
                        info.HeroLevel = heroData.level + 1;
                        info.HeroRank = heroData.fusionCounter;
                        stats.Add(info);
                    }
                }

                Logic.Commands.SacrificeHeroesForSkillSlot(_heroId, _selectedSacrifices.Value, !enough, () =>
                {
                    foreach (var stat in stats)
                        StatisticSystem.SendEvent(stat);
                    UpdateContent();
                });
            }, _guiManager.CloseAllDialogs);
        }

        public void ChangeNewSlotSkill()
        {
            if (Logic.Data.self.tutorialStage != "skills2")
            {
                var cost = new PlayerResources();
                int defaultPrice = GetSkillChangePrice();
                int discountedPrice = GetDiscountedSkillChangePrice(defaultPrice);

                cost.SetResource("real", discountedPrice);

                // The reroll is paid in "real" at the discounted price, and the confirmation
                // dialog runs the server command only when the purchase is confirmed.
                var buyData = new SpeedupDialogParameters(
                    "hero_skill_slots_tab_title",
                    "hero_skill_slot_random_refresh_confirm",
                    cost,
                    () => Logic.ServerCommands.ChangeRandomSlotSkill(_heroId, () => UpdateContent())
                );

                SpeedupDialog.ConfirmBuy(_dataCenter, Logic, _guiManager, buyData);
            }
            else
            {
				// In the tutorial stage the reroll runs at once, with no confirmation or cost.
				Logic.ServerCommands.ChangeRandomSlotSkill(_heroId, () => UpdateContent());
            }
        }

        private void ApplySkillToSlot(int slotIdx)
        {
            var hero = Logic.Data.self.heroes[_heroId];

            if (StatisticSystem.TryCreateEvent<HeroUpgradeEvent>(out var upgradeEvent))
            {
                upgradeEvent.ReasonType = "SlotSkill";
                // The subtype records the hero's slot skills before the change, and SetData fills
                // in the remaining data after it.
                upgradeEvent.ReasonSubType = upgradeEvent.GetHeroSlotSkills(hero);
            }

            // The level is shifted by one, so a null expertise level becomes 0 and level 2 becomes
            // 3. The value is taken before the command so CheckSendExpertiseEvent can compare it
            // with the result.
            int prevExpertiseLevel = (hero.expertiseLevel ?? -1) + 1;

            Logic.Commands.SetSkillIntoSlot(_heroId, slotIdx, () =>
            {
                if (upgradeEvent != null)
                {
                    upgradeEvent.SetData(hero);
                    StatisticSystem.SendEvent(upgradeEvent);
                }
                CheckSendExpertiseEvent(prevExpertiseLevel);
                ShowTalantEffect(slotIdx);
            });
        }

        private void ShowTalantEffect(int skillSlotId)
        {
            _talentManager = new AddHeroTalantManager(Logic);
            var hero = Logic.Data.self.heroes[_heroId];
            // A slot index beyond the hero's current slots falls back to slot 0 for the effect.
            if (hero.skillSlots.Length - 1 < skillSlotId) skillSlotId = 0;

            _talentManager.Init(_heroId, skillSlotId);
            // When the talent effect completes, TryUpdateContent refreshes the tab and unhooks
            // this handler.
            _talentManager.Complete += TryUpdateContent;
        }

        public void OnBackButtonClicked()
        {
            var dialog = _guiManager.ShowDialog<SimpleDialog>();

            dialog.InitYesNoDialog(
                "reset_slot_skill_title".Localize(), 
                "reset_slot_skill_question".Localize(),
                "yes_button".Localize(),
                "no_button".Localize());

            dialog.OnYesCallback += () =>
            {
                // Confirming discards the hero's pending slot skill and then refreshes, or closes
                // the tab if the hero is gone.
                Logic.Commands.ClearNotAppliedSlotSkillData(_heroId, TryUpdateContent);
            };
        }

        private void TryUpdateContent()
        {
            // If the hero is no longer available, all dialogs close and the hero info dialog opens
            // instead of refreshing.
            if (_dataCenter.HeroesModel.GetHero(_heroId).IsAvailable)
            {
                UpdateContent();
            }
            else
            {
                _guiManager.CloseAllDialogs();
                _guiManager.ShowDialog<InfoHeroDialog>().Init(_heroId, Logic.Data.self.heroes.Values);
            }

            // The handler is detached and the manager dropped so a finished effect cannot trigger
            // another refresh.
            if (_talentManager != null)
            {
                _talentManager.Complete -= TryUpdateContent;
                _talentManager = null;
            }
        }

        protected override int GetRequiredStarsCount()
        {
            // The star requirement for a slot comes from skillSlotFuseCost.
            return Logic.Defs.skillSlotsSettings.skillSlotFuseCost;
        }

        protected override Dictionary<string, int> GetBuyCost()
        {
            return Logic.Defs.skillSlotsSettings.skillSlotCost;
        }

        protected override void ShowNotAvailableText()
        {
            ShowNotAvailable("boost_hero_dialog_too_low_fuse");
        }
    }
}
