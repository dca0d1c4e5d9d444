/*
 * Declares slot view creation from a model and a main prefab name, returning a concrete
 * MapSlotView.
 */
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Elravan.Common;
using UnityEngine;

namespace Rambo.Views.Common
{
    public interface IMapSlotViewFactory
    {
        MapSlotView Create(MapSlotModel def, string mainPrefabName);
    }
}
