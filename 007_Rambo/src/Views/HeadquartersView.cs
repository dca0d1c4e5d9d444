using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using UnityEngine.Events;

namespace Rambo.Views
{
    /// <summary>
    /// Headquarters view with only the standard map item behaviour.
    /// </summary>
    public class HeadquartersView : Common.MapItemView<HeadquartersModel>
    {
    }
}
