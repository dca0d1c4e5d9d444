/*
 * Supplies the default popup for a global-map cell that has a model. It is always ready, names a
 * fixed resource prefab, and on Init fills the instantiated popup from the cell.
 * GlobalMapItemMenuManager reads PrefabId and then calls Init when it creates a popup.
 */
using System.Collections.Generic;
using RSG;
using Elravan.Log;
using Elravan.Resources;
using Elravan.SharedLogic;
using Rambo.Views.Behaviours;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements.GlobalItemPopups;
using Rambo.SharedLogic;
using Rambo.Common;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Models;
using Rambo.Utils;
using Elravan.Common;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
    public class GlobalMapItemPopupInitializer : IPopupInitializer
    {
        protected readonly GlobalMapItem _item;
        protected readonly IGuiManager _guiManager;

        public GlobalMapItemPopupInitializer(GlobalMapItem item, IGuiManager guiManager)
        {
            _item = item;
            _guiManager = guiManager;
        }

        public bool IsReadyToBeCreated
        {
            get { return true; }
        }

        public  virtual string PrefabId
        {
            get
            {
                return "Gui/GlobalMap/GlobalItemPopup";
            }
        }

        /// <summary>
        /// Calls Init on the popup twice. The first call sets its world follow point and anchors;
        /// the second sets its content from the cell name, the reward including bonus, the button
        /// entries and the timer.
        /// </summary>
        public virtual void Init(GameObject popupObject, Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor, Dictionary<CanvasButtonType, UnityAction> entries, double timer = 0)
        {
            var item = popupObject.GetComponent<GlobalItemPopup>();
            item.Init(followPoint, topAnchor, bottomAnchor);
            item.Init(_item.Name, _item.GetRewardWithBonus(), _guiManager, entries, timer, false);
        }


    }
}
