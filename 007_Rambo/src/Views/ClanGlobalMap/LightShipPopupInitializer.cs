/*
 * Fills a LightShipGlobalItemPopup in one of two forms, chosen by the constructor used: a clan
 * member with an enemy flag, or a bare title. Init always passes the anchors first and then picks
 * the member form when a member is set, and the title form otherwise. Creation is never delayed,
 * and the timer end is not used.
 */
using System.Collections.Generic;
using lanvetor.rambo.defData;
using Rambo.GlobalMap;
using Rambo.Gui.Controllers.Elements.ClanShipPopup;
using Rambo.Models;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.Views.ClanGlobalMap
{
    /// <summary>
    /// The popup of a light ship on the clan war map: a clan member's ship, named after the member,
    /// or a ship shown under a title (the own carrier).
    /// </summary>
    public class LightShipPopupInitializer : IPopupInitializer
    {
        private readonly DefData _defs;
        private readonly ClanInfoManager.ClanMemberInfo _member;
        private readonly bool _isEnemy;
        /// <summary>
        /// Only the title constructor sets this; the member constructor leaves it null.
        /// </summary>
        private readonly string _title;

        public LightShipPopupInitializer(DefData defs, ClanInfoManager.ClanMemberInfo member, bool isEnemy)
        {
            _defs = defs;
            _member = member;
            _isEnemy = isEnemy;
        }

        /// <summary>
        /// This leaves _member null and _isEnemy false, which makes Init take the title branch.
        /// </summary>
        public LightShipPopupInitializer(DefData defs, string title)
        {
            _defs = defs;
            _title = title;
        }

        public string PrefabId => "Gui/ClanWar/LightShipGlobalItemPopup";

        public bool IsReadyToBeCreated => true;

        public void Init(GameObject popupObject, Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor,
            Dictionary<CanvasButtonType, UnityAction> entries, double timerEnd = 0d)
        {
            var popup = popupObject.GetComponent<LightShipGlobalItemPopup>();
            popup.Init(followPoint, topAnchor, bottomAnchor);
            // A null member, whether from the title constructor or passed to the member one, falls
            // back to the title form; in the second case that form gets a null title.
            if (_member != null)
            {
                popup.Init(_member, _isEnemy, _defs, entries);
            }
            else
            {
                popup.Init(_title, _defs, entries);
            }
        }
    }
}
