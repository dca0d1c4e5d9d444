/*
 * Map view for a workshop building that adds craft and speed-up buttons to the item's menu. It
 * keeps the tooltip, info bubble and crafting progress bar in step with the model's state id:
 * idle, crafting or ready. Init hooks the model's state and consumable events, the craft-sale
 * change and the tutorial-stage change, and OnDispose removes the same handlers; sale and tutorial
 * changes rebuild the menu buttons. Switching state on a ready workshop that is not selected
 * collects its result instead, and a change to ready clears the selection when no window is open.
 */
using Elravan.Common;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using System;
using System.Collections.Generic;
using Elravan.Locale;
using UnityEngine.Events;

namespace Rambo.Views
{
    public class WorkshopView : MapItemView<WorkshopModel>
    {
        public WorkshopView() :
            base()
        {
        }

        public override void Init(IMapItemModel model, ITickScheduler tickScheduler,
            IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
        {
            // StateChanged is hooked on the passed model before base.Init runs, while the
            // consumables handler is hooked through _model after it.
            model.StateChanged += OnModelStateChanged;
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable);

            _model.AvailableConsumablesChanged += UpdateTooltip;
            DataCenter.SalesModel.CraftSaleChanged += OnSaleChanged;
            DataCenter.Data.self.tutorialStageChanged += OnTutorialStageChanged;
        }

        protected override void OnDispose()
        {
            // The null checks skip unhooking when _model or DataCenter is unset.
            if (_model != null)
            {
                _model.StateChanged -= OnModelStateChanged;
                _model.AvailableConsumablesChanged -= UpdateTooltip;
            }
            if (DataCenter != null)
            {
                DataCenter.SalesModel.CraftSaleChanged -= OnSaleChanged;
                DataCenter.Data.self.tutorialStageChanged -= OnTutorialStageChanged;
            }
            base.OnDispose();
        }

        private void AddCraftButton(
            IDictionary<CanvasButtonType, UnityAction> buttons)
        {
            // Craft is offered only while idle or crafting. An active tutorial rules out the
            // discount variant, so the plain Craft button shows.
            if (_model.State.stateId != "idle" && _model.State.stateId != "crafting")
                return;

            CanvasButtonType craftBtn = _model.IsSpeedUpDiscountAvailable && !DataCenter.Tutorial.IsTutorActive
                ? CanvasButtonType.CraftSpecialDiscount
                : CanvasButtonType.Craft;

            // Dictionary.Add throws on a duplicate key, so the chosen craft key must not already
            // be in the base buttons.
            buttons.Add(
              craftBtn,
              OnWorkshopClicked);
        }

        private void AddSpeedUpButton(
            IDictionary<CanvasButtonType, UnityAction> buttons)
        {
            if (_model.State.stateId != "crafting")
                return;

            // Any SpeedUp entry from the base menu is removed first, so there is one speed-up
            // button and the plain SpeedUp key cannot collide on Add.
            buttons.Remove(CanvasButtonType.SpeedUp);

            var isSpecialDiscount = _model.ActiveBlueprintSpeedUpDiscountAvailable();
            var sButton = isSpecialDiscount ? CanvasButtonType.SpeedUpSpecialDiscount : CanvasButtonType.SpeedUp;
            buttons.Add(
              sButton,
              () => OnSpeedUpClicked());
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            // Base buttons go in first; craft and speed-up follow and may replace the base
            // speed-up entry.
            base.AddMenuButtons(buttons);

            AddCraftButton(buttons);
            AddSpeedUpButton(buttons);
        }

        protected override void InitMenu()
        {
            base.InitMenu();

            // The tooltip and bubble both need the menu manager, so they refresh only when the
            // model and the menu exist.
            if (_model != null && _menuManager != null)
            {
                UpdateTooltip();

                UpdateInfoBubble();
            }
        }

        private void OnTutorialStageChanged(string stage)
        {
            InitMenuButtons();
        }

        private void OnSaleChanged()
        {
            InitMenuButtons();
        }

        private void OnWorkshopClicked()
        {
            var dialog = _guiManager.ShowDialog<WorkshopDialog>();
            dialog.Init(_model);
        }

        private void UpdateInfoBubble()
        {
            if (_menuManager != null)
            {
                // Only in the ready state does the bubble show the result consumable's icon, and
                // clicking it collects; every other state hides it.
                if (_model.State.stateId == "ready")
                {
                    _menuManager.ShowInfoBubble(_model.ResultConsumableIconId(), CollectClicked);
                }
                else
                {
                    _menuManager.HideInfoBubble();
                }
            }
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();

            UpdateTooltip();

            UpdateInfoBubble();
        }

        protected override String GetTimeProgressBarIcon()
        {
            // While crafting, the progress bar shows the icon of the item being made.
            if (_model.State.stateId == "crafting")
                return _model.ResultConsumableIconId();
            else
                return base.GetTimeProgressBarIcon();
        }

        public void CollectClicked()
        {
            _model.TryCollect(_guiManager);
        }

        public void OnSpeedUpClicked(Action onShopEnteredCallback = null)
        {
            _model.TrySpeedup(_guiManager, onShopEnteredCallback);
        }

        public override void SwitchState(bool clear = false)
        {
            // A ready workshop that is not selected is collected at once, and the base state
            // switch and refreshes are skipped.
            if (!IsThisSelected && _model.State.stateId == "ready")
            {
                CollectClicked();
                return;
            }
            base.SwitchState(clear);

            UpdateTooltip();
            UpdateTimeProgressBar();
        }

        protected override void UpdateTimeProgressBar()
        {
            if (_menuManager != null && !_model.IsDestroyed)
            {
                // The crafting bar gets the state's duration and elapsed time before the base
                // update runs.
                if (_model.State.stateId == "crafting")
                {
                    var duration = _model.GetDurationStateTime();
                    var elapsed = _model.GetElapsedStateTime();
                    _menuManager.AddTimeProgressBar(duration, elapsed, GetTimeProgressBarIcon(), false);
                }
            }
            base.UpdateTimeProgressBar();
        }

        private void UpdateTooltip()
        {
            if (_menuManager == null)
                return;

            // The tooltip shows only when no tutorial stage is set and the workshop is idle, not
            // selected and has AnyRepiceAvailable true; being idle but selected hides it.
            bool tutorialIsGoing = DataCenter.Data.self.tutorialStage != null;
            bool shouldShowTutorial = _model.State.stateId == "idle" && !IsThisSelected && _model.AnyRepiceAvailable;

            if (tutorialIsGoing || !shouldShowTutorial)
            {
                SetTooltip(null);
            }
            else
            {
                string tooltip = "workshop_tooltip";
                SetTooltip(tooltip);
            }
        }

        private void SetTooltip(string tooltip)
        {
            // A null or empty key hides the tooltip; any other key is localized before it is
            // shown.
            if (!String.IsNullOrEmpty(tooltip))
            {
                _menuManager.ShowTooltip(tooltip.Localize());
            }
            else
            {
                _menuManager.HideTooltip();
            }
        }

        private void OnModelStateChanged(int obj)
        {
            UpdateInfoBubble();
            // On reaching ready, the selection is cleared only while no GUI window is open.
            if (_model.State.stateId == "ready" && !_guiManager.HasOpenWindows())
            {
                ClearSelection();
            }
        }
    }
}
