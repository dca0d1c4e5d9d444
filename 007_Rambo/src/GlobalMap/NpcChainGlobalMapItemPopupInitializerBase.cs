/*
 * Generic popup initializer for NPC chain items. Init finds the popup component of type T on the
 * spawned object, anchors it, hands it the data center and button callbacks, then calls
 * UpdatePopup to fill in content. Subclasses override UpdatePopup or the virtual properties to
 * change or extend what is shown.
 */
using System.Collections.Generic;
using Rambo.Services.ModelServices;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.GlobalMap 
{
    public abstract class NpcChainGlobalMapItemPopupInitializerBase<T> : IPopupInitializer where T : NpcChainGlobalItemPopupBase
    {
        private readonly IDataCenter _dataCenter;

        protected NpcChainGlobalMapItemPopupInitializerBase(NpcChainItem item, IDataCenter dataCenter)
        {
            _dataCenter = dataCenter;
            Item = item;
        }

        protected NpcChainItem Item { get; private set; }

        protected virtual string CellName
        {
            get { return Item.CellName; }
        }

        protected virtual string ActiveRestriction
        {
            get { return Item.GetActiveRestriction(); }
        }

        protected virtual bool CanReset
        {
            get { return Item.CheckIfProgressAvailable(); }
        }

        protected virtual int RewardPoints
        {
            get { return Item.GetRewardPoints(); }
        }

        public abstract string PrefabId { get; }

        /// <summary>
        /// Always true, so the popup can be created without waiting on any condition.
        /// </summary>
        public bool IsReadyToBeCreated => true;

        protected virtual void UpdatePopup(T popup)
        {
            popup.SetCellName(CellName);
            popup.SetRestrictionInfo(ActiveRestriction);
            popup.SetResetButtonVisible(CanReset);
            popup.SetRewardPoints(RewardPoints);
        }

        public void Init(GameObject popupObject, Vector3 followPoint, Vector3 topAnchor,
            Vector3 bottomAnchor, Dictionary<CanvasButtonType, UnityAction> entries, double timer = 0)
        {
            // The popup object must carry a T component; if it is missing, the following calls on
            // it fail.
            var popup = popupObject.GetComponent<T>();
            popup.Init(followPoint, topAnchor, bottomAnchor);
            // The data center is set before UpdatePopup, so the attack price is already
            // initialized when content is filled.
            popup.Init(_dataCenter, entries);
            UpdatePopup(popup);
        }
    }
}
