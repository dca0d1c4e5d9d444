/*
 * Inbox slot that shows a message header and a claim button. Through the binding, the button's
 * active state mirrors the view model's RewardAvailable, and a click calls ClaimReward. Each top
 * view model that gets bound spawns a new InboxTopView child.
 */
using Rambo.Common;
using Rambo.Tutorial;
using UnityEngine;

namespace Rambo.Gui.Controllers.Inbox.ButtonSlot
{
    [Resource("Gui/InboxWindow/InboxCollectView")]
    class InboxCollectSlotView : GuiView<InboxCollectSlotViewModel>
    {
        [SerializeField]
        GameObject _claimButtonObject;

        [SerializeField]
        SpecialButton _claimButton;

        InboxTopViewModel _topViewModel;

        bool RewardAvailable
        {
            get { return _claimButtonObject.activeSelf; }
            set { _claimButtonObject.SetActive(value); } 
        }

        public InboxTopViewModel TopViewModel
        { 
            get { return _topViewModel; }
            set
            {
                _topViewModel = value;
                var inboxTopView = GuiManager.ShowComponent<InboxTopView>(transform, value);
                // Sibling index 0 places the header first among this view's children, so it comes
                // before the rest of the slot in both layout and draw order.
                inboxTopView.transform.SetSiblingIndex(0);
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();

            _claimButton.onClick.AddListener(ViewModel.ClaimReward);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => RewardAvailable, vm => vm.RewardAvailable);
            Bind(() => TopViewModel, vm => vm.TopViewModel);
        }
    }
}
