/*
 * Tutorial helper for the base's build slots, looked up by slot id through the map view. The
 * highlight handlers switch a slot's highlight on or off. WaitSlotTap subscribes to one slot's
 * OnClick, and the first click removes that subscription and then fires the skip action. Only one
 * slot is awaited at a time, held in _awaitedSlot.
 */
using System.Collections.Generic;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Views.Common;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The tutorial's work on the build slots of the base: highlighting a slot (by its id) and
    /// waiting for the player to tap it.
    /// </summary>
    public class SlotHelper : BaseHelper
    {
        /// <summary>
        /// The slot whose OnClick is subscribed, kept so the handler can be removed; null when no
        /// tap is awaited.
        /// </summary>
        private MapSlotView _awaitedSlot;

        public SlotHelper(IDataCenter dataCenter, ISharedLogic logic) : base(dataCenter)
        {
        }

        [ActionHandler(TutorStartActionType.HiglightSlotOn)]
        protected void HiglightSlotOn(string value, Dictionary<string, string> additionalParams)
        {
            // An id with no slot leaves the step doing nothing.
            var slot = _dataCenter.MapView.GetSlot(value);
            if (slot != null)
            {
                slot.Highlight(true);
            }
        }

        [ActionHandler(TutorStartActionType.HiglightSlotOff)]
        protected void HiglightSlotOff(string value, Dictionary<string, string> additionalParams)
        {
            var slot = _dataCenter.MapView.GetSlot(value);
            if (slot != null)
            {
                slot.Highlight(false);
            }
        }

        [SkipHandler(TutorSkipActionType.SlotTap)]
        protected void WaitSlotTap(string value, Dictionary<string, string> additionalParams)
        {
            ClearSkipEvents();
            // Any earlier wait is dropped first. If no slot has this id, nothing is subscribed and
            // this wait can't complete from a click.
            _awaitedSlot = _dataCenter.MapView.GetSlot(value);
            if (_awaitedSlot != null)
            {
                _awaitedSlot.OnClick += OnSlotClicked;
            }
        }

        public override void ClearSkipEvents()
        {
            // Unsubscribes and forgets the slot, so repeated calls do nothing.
            if (_awaitedSlot != null)
            {
                _awaitedSlot.OnClick -= OnSlotClicked;
                _awaitedSlot = null;
            }
        }

        private void OnSlotClicked()
        {
            // Clearing before firing removes the handler, so a second click on the same slot
            // doesn't fire the skip again.
            ClearSkipEvents();
            FireSkipAction();
        }
    }
}
