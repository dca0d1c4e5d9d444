/*
 * Creates map slot views. Each call instantiates the named prefab from Resources, names the
 * instance after the slot id, and puts it under the location parent. It then adds the view type
 * mapped to that slot id, or MapSlotView when the id has no entry, and calls Init on the view.
 */
using System;
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Views.Common
{
    public class MapSlotViewFactory : IMapSlotViewFactory
    {
        private readonly IGuiManager _guiManager;
        private readonly IDataCenter _dataCenter;
        private Type _defaulType = typeof(MapSlotView);

        /// <summary>
        /// Keyed by the slot model's Id, not by its def type. Example: a slot with Id "dock" gets
        /// DockMapSlotView on an object named "Slot-dock".
        /// </summary>
        private readonly Dictionary<string, Type> _map = new Dictionary<string, Type>
        {
            { "dock", typeof (DockMapSlotView)},
        };

        public MapSlotViewFactory(IDataCenter dataCenter, IGuiManager guiManager)
        {
            _dataCenter = dataCenter;
            _guiManager = guiManager;
        }

        public MapSlotView Create(MapSlotModel model, string mainPrefabName)
        {
            var go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(mainPrefabName));
            go.name = "Slot-" + model.Id;

            // Reparenting happens before the view is added, so the view's Init runs with the
            // object already in the location hierarchy.
            GameObjectManager.Instance.MoveToParent(GoType.Location, go.transform);

            MapSlotView view = null;
            if (_map.ContainsKey(model.Id))
            {
                var viewType = _map[model.Id];
                view = (MapSlotView) go.AddComponent(viewType);
            }
            else
            {
                view = (MapSlotView) go.AddComponent(_defaulType);
            }

            view.Init(model, _dataCenter, _guiManager);
            return view;
        }
    }
}
