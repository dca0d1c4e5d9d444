/*
 * Dock view that adds a Clan button to the base menu. The button goes to the clan carrier, offers
 * to restore a missing carrier, or opens the clan dialog when the player has no clan.
 */
using System.Collections.Generic;
using Elravan.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using UnityEngine.Events;
using Rambo.Extension;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Common;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers.Upgrade;

namespace Rambo.Views
{
    public class DockView : Common.MapItemView<DockModel>
    {

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);
            // The Clan button is added only outside the "building" state and only when the base
            // added fewer than 3 buttons.
            if (_model.State.stateId != "building" && buttons.Count < 3)
            {
                buttons.Add(CanvasButtonType.Clan, OnClan);
            }
        }

        /// <summary>
        /// The routing depends on clan membership first and then on whether a carrier exists.
        /// </summary>
        public void OnClan()
        {
            if (_model.IsInClan())
            {
                if (_model.HasCarrier())
                {
                    _model.GoToCarrier();
                }
                else
                {
                    _guiManager.ShowDialog<RestoreCarrierDialog>().Init();
                }             
            }
            else
            {
                _guiManager.ShowDialog<ClanDialog>().Init(0, true, true);
            }

        }
    }
}
