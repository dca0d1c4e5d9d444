/*
 * Shows the mercenary center building. In idle or upgrade state its menu offers a hero boost
 * button, which becomes a discount variant when a skill-rerandom discount applies and no tutorial
 * is running, plus a rare hero button. A tooltip above the unselected building hints at work the
 * player can do with heroes. Model boost-status events only raise a flag, and the next Update
 * refreshes the tooltip. Sale and tutorial-stage changes rebuild the buttons, and selecting the
 * building tries to start the hero craft tutorial; OnDispose removes every handler that Init
 * added.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Tools;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;
using UnityEngine.Events;
using lanvetor.rambo.gameData;
using Elravan.Locale;
using Rambo.Utils;
using lanvetor.rambo.defData;
using Rambo.Extension;

namespace Rambo.Views
{
    public class MercenaryCenterView : MapItemView<MercenaryCenterModel>
    {
        /// <summary>
        /// Dirty flag set by the model event and cleared in Update, so several events before one
        /// Update lead to a single tooltip refresh.
        /// </summary>
        private bool _updateBoostStatus;

        public override void Init(IMapItemModel model, Elravan.Common.ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable);

            _model.UpdateBoostStatus += OnUpdateBoostStatus;

            DataCenter.SalesModel.SkillRerandomSaleChanged += OnSaleChanged;
            DataCenter.Data.self.tutorialStageChanged += OnTutorStageChanged;
            
            ObjectSelected += OnMercenaryCenterSelected;
        }

        /// <summary>
        /// A tutorial-stage change alters the isEmptyTutorialStage test in AddMenuButtons, so it
        /// rebuilds the buttons the same way a sale change does.
        /// </summary>
        private void OnTutorStageChanged(string stage)
        {
            OnSaleChanged();
        }

        private void OnSaleChanged()
        {
            InitMenuButtons();
        }

        private void OnMercenaryCenterSelected(Common.IMapItemView a)
        {
            TryStartHeroCraftTutorial();
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);

            if (_model.State.stateId == "idle" || _model.State.stateId == "upgrade")
            {
                // The discount button needs all three conditions: no active tutor, no current
                // stage and no queued stages.
                bool isEmptyTutorialStage = !DataCenter.Tutorial.IsTutorActive && DataCenter.Data.self.tutorialStage == null && DataCenter.Data.self.tutorialStageQueue == null;
                if (_model.IsSkillRerandomDiscountAvailable() && isEmptyTutorialStage)
                {
                    buttons.Add(CanvasButtonType.BoostHeroDiscount, OnBoostHero); 
                }
                else
                {
                    buttons.Add(CanvasButtonType.BoostHero, OnBoostHero); 
                }
                buttons.Add(CanvasButtonType.RareHero, OnRareHero);
            }
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();

            UpdateBoostTooltip();
        }

        protected override void OnDispose()
        {
            DataCenter.SalesModel.SkillRerandomSaleChanged -= OnSaleChanged;
            DataCenter.Data.self.tutorialStageChanged -= OnTutorStageChanged;

            _model.UpdateBoostStatus -= OnUpdateBoostStatus;
            
            ObjectSelected -= OnMercenaryCenterSelected;
            
            base.OnDispose();
        }

        private void OnUpdateBoostStatus()
        {
            _updateBoostStatus = true;
        }

        /// <summary>
        /// Replaces the base Update entirely; the tooltip refresh is the only per-frame work done
        /// here.
        /// </summary>
        public override void Update()
        {
            if (_updateBoostStatus)
            {
                UpdateBoostTooltip();
                _updateBoostStatus = false;
            }
        }

        private void OnBoostHero()
        {
            _guiManager.ShowDialog<BoostHeroDialog>(true).Init(null, BoostHeroDialog.DialogTab.Boost);
        }

        private void OnRareHero()
        {
            GuiManagerTools.ShowRareHeroDefSelectionScreen(_guiManager, DataCenter);
        }

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);
            
            UpdateBoostTooltip();
        }

        /// <summary>
        /// The tooltip is allowed only when the building is idle, not selected and no tutorial
        /// stage is set. The checks then run in priority order: unapplied slot skill, unapplied
        /// rare skill, then boost or fuse. The first one that shows a tooltip ends the chain, and
        /// because each failing check hides the tooltip, it ends up hidden when all three fail.
        /// </summary>
        private void UpdateBoostTooltip()
        {
            // this method can be called before Init()
            if (_menuManager == null) return;

            var isTutorialStageActive = DataCenter.Data.self.tutorialStage != null;
            var shouldShowTooltip = _model.State.stateId == "idle" && !IsThisSelected && !isTutorialStageActive;

            if (!shouldShowTooltip)
            {
                _menuManager.HideTooltip();
                return;
            }

            if (CanApplySlotSkillCheck())
            {
                return;
            }
            if (CanApplyRareSkillCheck())
            {
                return;
            }
            if (CanBoostCheck())
            {
                return;
            }
        }

        /// <summary>
        /// True as soon as any hero has a non-null notAppliedSlotSkill; it shows or hides the
        /// tooltip itself.
        /// </summary>
        private bool CanApplySlotSkillCheck()
        {
            bool canApplySlotSkill = false;
            foreach (var hero in DataCenter.HeroesModel.Heroes)
            {
                if (hero.Value.Data.notAppliedSlotSkill != null)
                {
                    canApplySlotSkill = true;
                    break;
                }
            }
            if (canApplySlotSkill)
            {
                _menuManager.ShowTooltip("new_talant".Localize());
            }
            else
            {
                _menuManager.HideTooltip();
            }
            return canApplySlotSkill;
        }

        /// <summary>
        /// Same pattern as the slot-skill check, testing notAppliedRareSkill and using its own
        /// tooltip text.
        /// </summary>
        private bool CanApplyRareSkillCheck()
        {
            bool canApplyRareSkill = false;
            foreach (var hero in DataCenter.HeroesModel.Heroes)
            {
                if (hero.Value.Data.notAppliedRareSkill != null)
                {
                    canApplyRareSkill = true;
                    break;
                }
            }
            if (canApplyRareSkill)
            {
                _menuManager.ShowTooltip("new_rare_skill".Localize());
            }
            else
            {
                _menuManager.HideTooltip();
            }
            return canApplyRareSkill;
        }

        /// <summary>
        /// With no consumables dictionary the tooltip is hidden. Otherwise it first notes whether
        /// any owned consumable with a positive count is a medal, and whether any is a material.
        /// </summary>
        private bool CanBoostCheck()
        {
            bool showTooltip = false;

            var playerConsumables = DataCenter.Data.self.heroBoostConsumables;
            if (playerConsumables != null)
            {
                bool medalsAvailable = false;
                bool materialsAvailable = false;

                foreach (var consumablePair in playerConsumables)
                {
                    if (consumablePair.Value > 0)
                    {
                        var consumable = DataCenter.Defs.heroBoostConsumables[consumablePair.Key];
                        if (consumable.IsMedal())
                            medalsAvailable = true;
                        if (consumable.IsMaterial())
                            materialsAvailable = true;
                    }
                }

                foreach (var hero in DataCenter.HeroesModel.Heroes)
                {
                    lanvetor.rambo.client.queries.ReturnType_getMaxHeroLevel maxLevel;
                    // A hero qualifies if it can boost and a medal is owned, or if CanBoost
                    // returned level data, it can fuse, a material is owned and it has enough
                    // materials for its next fusion. CanBoost is evaluated for every hero because
                    // it is the leftmost operand.
                    if ((hero.Value.CanBoost(out maxLevel) && medalsAvailable) || (maxLevel != null && hero.Value.CanFuse() && materialsAvailable && IsEnoughMaterials(hero.Value.Data)))
                    {
                        showTooltip = true;
                        break;
                    }
                }
            }

            if (showTooltip)
            {
                _menuManager.ShowTooltip("boost_tooltip".Localize());
            }
            else
            {
                _menuManager.HideTooltip();
            }

            return showTooltip;
        }

        /// <summary>
        /// Checks the next fusion: the fusion def at fusionCounter + 1 and the material list for
        /// the type of the hero's skill. Every listed material must be owned in at least the
        /// required amount. For example, with fusionCounter 2 it reads heroFuses[3], and owning 4
        /// of a material that needs 5 returns false.
        /// </summary>
        private bool IsEnoughMaterials(Hero hero)
        {
            var heroFusionDef = DataCenter.Defs.heroFuses[hero.fusionCounter + 1];
            var type = DataCenter.Defs.heroSkills[DataCenter.Defs.heroes[hero.defId].skillId].type;

            foreach (var consumable in heroFusionDef.materials[type])
            {
                int count = 0;
                //если у игрока на нужного расходника 0, то ключ отсутствует
                DataCenter.Data.self.heroBoostConsumables.TryGetValue(consumable.Key, out count);
                if (count < consumable.Value)
                {
                    return false;
                }
            }

            return true;
        }
        
        private void TryStartHeroCraftTutorial()
        {
            _model.TryStartHeroCraftTutorial();
        }
    }
}
