/*
 * Map view for an outpost model. Its item menu gets a single Info button, which is wired to the
 * base class's info handler.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Gui;
using Rambo.Battle.View;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Models.HeroEffectManager;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using evtedor.battle;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.Views
{
    public class OutpostView : MapItemView<OutpostModel>
    {
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            // Info is the only button this override adds.
            buttons.Add(CanvasButtonType.Info, OnInfoViewed);
        }
    }
}
