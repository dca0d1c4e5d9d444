/*
 * Shield generator view with no code of its own; all behaviour comes from DefenseMapItemView.
 */
using Elravan.Gui;
using Elravan.Log;
using Rambo.Gui.Canvases;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using UnityEngine.Events;

namespace Rambo.Views.Common
{
    public class ShieldGeneratorView : DefenseMapItemView<ShieldGeneratorModel>
    {
        
    }
}
