/*
 * Map view for the clan headquarters; it adds nothing to the generic map item view and keeps all
 * of its behaviour.
 */
using Elravan.Common;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Models.ClanBase;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Views.Common;
using UnityEngine.Events;

namespace Rambo.Views.ClanBase
{
    public class ClanHeadquartersView : MapItemView<ClanHeadquartersModel>
    {
    }
}
