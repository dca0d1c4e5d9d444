using System.Collections.Generic;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.MapLayouts;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using UnityEngine.Events;

namespace Rambo.Views
{
    /// <summary>
    /// Headquarters view. On the player's own primary base, once its level opens a layout slot, its
    /// menu also opens the base layouts dialog.
    /// </summary>
    public class HeadquartersView : Common.MapItemView<HeadquartersModel>
    {
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);
            if (DataCenter.MapModel.IsPrimaryOwnedMap() && DataCenter.Queries.MapLayout.GetNumOfSlotsOnHqLevel(_model.Level) > 0)
            {
                buttons.Add(CanvasButtonType.MapLayouts, ShowMapLayoutsDialog);
            }
        }

        void ShowMapLayoutsDialog()
        {
            _guiManager.ShowDialog<MapLayoutsDialog>().Init();
        }
    }
}
