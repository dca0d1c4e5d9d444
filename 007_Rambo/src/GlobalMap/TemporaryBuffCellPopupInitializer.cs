/*
 * Popup initializer for temporary-buff cells. It always reports itself ready, names a fixed popup
 * prefab path, and fills the created popup from the map item, data centre and GUI manager. Init
 * first places the popup with the follow point and both anchors, then passes the item and the
 * button callbacks to the popup's own Init.
 */
using System.Collections.Generic;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
    public class TemporaryBuffCellPopupInitializer : IPopupInitializer
    {
        protected readonly TemporaryBuffGlobalMapItem _item;
        protected readonly IDataCenter _dataCenter;
        protected readonly IGuiManager _guiManager;

        public TemporaryBuffCellPopupInitializer(TemporaryBuffGlobalMapItem item, IDataCenter dataCenter,
            IGuiManager guiManager)
        {
            _item = item;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
        }

        public bool IsReadyToBeCreated
        {
            get { return true; }
        }

        public string PrefabId
        {
            get { return "Gui/GlobalMap/TemporaryBuffCellPopup"; }
        }

        public virtual void Init(GameObject popupObject, Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor, Dictionary<CanvasButtonType, UnityAction> entries, double availableAt)
        {
            var popup = popupObject.GetComponent<TemporaryBuffCellPopup>();
            popup.Init(followPoint, topAnchor, bottomAnchor);
            popup.Init(_item, _dataCenter, _guiManager, entries);
        }
    }
}
