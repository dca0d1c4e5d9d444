/*
 * Map view for the command post; it adds nothing to the generic map item view.
 */
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;
using UnityEngine.Events;
using Elravan.Locale;
using Rambo.Extension;

namespace Rambo.Views
{
    public class CommandPostView : MapItemView<CommandPostModel>
    {
    }
}
