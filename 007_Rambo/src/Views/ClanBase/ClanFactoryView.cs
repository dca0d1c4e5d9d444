/*
 * Adds ammo factory behaviour for a clan base on top of the generic map item view. While the
 * factory is idle and not destroyed, it adds a production progress bar with its own icon. In the
 * idle state the normal speedup button is replaced by an ammo factory speedup, which opens the
 * ammo factory dialog unless stored ammo already reaches the clan capacity. Init adds a
 * state-change handler for the selection sound and OnDispose removes it.
 */
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.Models.ClanBase;
using Rambo.Utils;
using Rambo.Views.Common;

namespace Rambo.Views.ClanBase
{
    public class ClanFactoryView : MapItemView<ClanFactoryModel>
    {
        public override void Init(Models.IMapItemModel model, Elravan.Common.ITickScheduler tickScheduler, Services.ModelServices.IDataCenter dataCenter, Services.ViewServices.IGuiManager guiManager, bool swappable)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable);
            // This must stay paired with the unsubscribe in OnDispose, or the model keeps a
            // reference to the disposed view and keeps invoking it.
            model.StateChanged += OnModelStateChanged;
        }

        protected override void OnDispose()
        {
            _model.StateChanged -= OnModelStateChanged;
            base.OnDispose();
        }

        private void OnModelStateChanged(int obj)
        {
            if (_model.State.stateId == "idle" && IsThisSelected && ViewData != null)
            {
                // The condition requires IsThisSelected, so the argument is always false: the
                // looped selection sound is unmuted when the selected factory returns to idle.
                ViewData.BattleAudio.SetMuteLoopedSelectedSound(!IsThisSelected);
            }
        }

        protected override void UpdateTimeProgressBar()
        {
            base.UpdateTimeProgressBar();

            if (_model.State.stateId == "idle" && !_model.IsDestroyed)
            {
                // The bar's total is the clan factory tick timeout from the definitions, and its
                // fill is the elapsed factory tick time from the clan manager.
                long totalTimeMs = (int)DataCenter.Defs.clan.factoryTickTimeout;
                long progressTimeMs = DataCenter.ClanManager.GetFactoryTickElapsedTime();

                if (_menuManager != null)
                {
                    _menuManager.AddTimeProgressBar(totalTimeMs, progressTimeMs, GetTimeProgressBarIcon(), true);
                }
            }
        }

        protected override string GetTimeProgressBarIcon()
        {
            if (_model.State.stateId == "idle")
            {
                return "isotope";
            }

            return base.GetTimeProgressBarIcon();
        }

        protected override void AddMenuButtons(System.Collections.Generic.Dictionary<Behaviours.CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);

            if (_model.State.IsIdle())
            {
                // The generic speedup is removed before the factory one is added. Dictionary.Add
                // throws on a duplicate key, so the base must not already have added
                // AmmoFactorySpeedUp.
                buttons.Remove(Behaviours.CanvasButtonType.SpeedUp);
                buttons.Add(Behaviours.CanvasButtonType.AmmoFactorySpeedUp, OnAmmoFactorySpeedUpClicked);
            }
        }

        void OnAmmoFactorySpeedUpClicked()
        {
            long maxAmmoAvailable = DataCenter.ClanManager.GetResourceCapacity("ammo");
            // A clan with no ammo entry counts as holding zero ammo.
            int currentAmmo = DataCenter.ClanManager.OwnClan.resources.ContainsKey("ammo") ? DataCenter.ClanManager.OwnClan.resources["ammo"] : 0;

            // At or above capacity, only an informational OK dialog appears and the factory dialog
            // is not opened; with capacity 500 and 500 stored, the method stops here.
            if (currentAmmo >= maxAmmoAvailable)
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>(true);
                dialog.InitOkDialog(
                        Elravan.Locale.LocalizedStringExtensions.Localize("speedup_factory_dialog_title"),
                        Elravan.Locale.LocalizedStringExtensions.Localize("speedup_factory_full_dialog_part_desc"),
                        Elravan.Locale.LocalizedStringExtensions.Localize("ok_button"));
 
                return;
            }
            
            var ammoFactoryDialog = _guiManager.ShowDialog<AmmoFactoryDialog>(true);
            ammoFactoryDialog.Init();
        }
    }
}
