/*
 * Preview for any map item model that needs nothing beyond the generic MapItemPreview behaviour.
 */
using Elravan.Common;
using Rambo.Battle.View;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;
using evtedor.battle;
using UnityEngine;

namespace Rambo.Views.Preview
{
    public class CommonItemPreview : MapItemPreview<IMapItemModel>
    {
    }
}
