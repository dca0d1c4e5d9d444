/*
 * Builds the mine popup for a mine cell. It is always ready, names the mine popup prefab path, and
 * on Init first positions the MineGlobalItemPopup with the follow and anchor points, then fills it
 * from the stored item, data center and button callbacks. The timer argument is not used.
 */
using System.Collections.Generic;
using Rambo.Services.ModelServices;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.GlobalMap
{
    public class MineMapItemPopupInitializer : IPopupInitializer
    {
        private readonly GlobalMapItem _item;
        private readonly IDataCenter _dataCenter;

        public MineMapItemPopupInitializer(GlobalMapItem item, IDataCenter dataCenter)
        {
            _item = item;
            _dataCenter = dataCenter;
        }

        public bool IsReadyToBeCreated => true;

        public string PrefabId => "Gui/GlobalMap/MineGlobalItemPopup";

        public void Init(GameObject popupObject, Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor, Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> entries, double timer = 0)
        {
            var popup = popupObject.GetComponent<MineGlobalItemPopup>();
            popup.Init(followPoint, topAnchor, bottomAnchor);
            popup.Init(_item, _dataCenter, entries);
        }
    }
}
