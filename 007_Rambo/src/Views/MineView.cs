/*
 * Defense map item view for mines whose menu holds only Info; the base buttons are not added.
 */
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;

namespace Rambo.Views
{
    public class MineView : DefenseMapItemView<MineModel>
    {
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
        {
            buttons.Add(CanvasButtonType.Info, OnInfoViewed);
        }
    }
}
