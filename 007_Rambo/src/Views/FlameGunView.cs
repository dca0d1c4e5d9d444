/*
 * Flame gun view; all of its range and battle behaviour comes from DefenseMapItemView.
 */
using Elravan.Log;
using Rambo.Battle.View;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Gui.Canvases;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Views
{
    public class FlameGunView : DefenseMapItemView<FlameGunModel>
    {
    }
}
