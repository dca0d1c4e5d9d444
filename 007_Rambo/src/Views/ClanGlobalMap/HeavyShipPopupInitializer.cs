/*
 * Names the prefab the popup system creates for a clan's heavy ship and fills the created object.
 * Init first passes the follow point and the two anchors, then the clan, the own clan and the
 * button actions to the HeavyShipGlobalItemPopup component. The popup can always be created at
 * once, and the timer end is not used.
 */
using System.Collections.Generic;
using lanvetor.rambo.clanData;
using Rambo.GlobalMap;
using Rambo.Gui.Controllers.Elements.ClanShipPopup;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.Views.ClanGlobalMap
{
    /// <summary>
    /// The popup of a clan's carrier on the clan war map, against the own clan's war.
    /// </summary>
    public class HeavyShipPopupInitializer : IPopupInitializer
    {
        private readonly ClanDataBase _clan;
        private readonly ClanDataBase _ownClan;

        public HeavyShipPopupInitializer(ClanDataBase clan, ClanDataBase ownClan)
        {
            _clan = clan;
            _ownClan = ownClan;
        }

        public string PrefabId => "Gui/ClanWar/HeavyShipGlobalItemPopup";

        public bool IsReadyToBeCreated => true;

        public void Init(GameObject popupObject, Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor,
            Dictionary<CanvasButtonType, UnityAction> entries, double timerEnd = 0d)
        {
            // GetComponent returns null if the prefab lacks this component, and the next line
            // would then throw NullReferenceException.
            var popup = popupObject.GetComponent<HeavyShipGlobalItemPopup>();
            popup.Init(followPoint, topAnchor, bottomAnchor);
            popup.Init(_clan, _ownClan, entries);
        }
    }
}
