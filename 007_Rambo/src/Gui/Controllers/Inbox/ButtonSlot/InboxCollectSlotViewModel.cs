/*
 * Inbox slot view model for messages that may carry a reward. Claiming sends the inbox reward
 * command for the message id. Its result handler turns each opened chest into a show task, raises
 * a change on RewardAvailable, refreshes the inbox messages and starts the chest queue.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Common;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Inbox.ButtonSlot
{
    class InboxCollectSlotViewModel : InboxBodyViewModelBase
    {
        public InboxCollectSlotViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }
   
        public bool RewardAvailable
        {
            get { return Message.reward != null; }
        }

        public InboxTopViewModel TopViewModel
        {
            // Builds a new child view model from the current message on every read.
            get { return CreateTopViewModel(); }
        }

        public void ClaimReward()
        {
            Logic.Commands.ClaimInboxMessageRewards(Message.id, OnRewardsClaimed);
        }

        private InboxTopViewModel CreateTopViewModel()
        {
            var topVm = CreateChildViewModel<InboxTopViewModel>();
            topVm.Init(Message);
            return topVm;
        }

        void OnRewardsClaimed(OpenChestResultInfo[] results)
        {
            var tasks = new List<OpenChestTask>();

            foreach (var openChestResultInfo in results)
            {
                var task = new OpenChestTask(Logic);
                task.InitShowChestResult(openChestResultInfo.chest, openChestResultInfo.result);
                tasks.Add(task);
            }

            // Raised after the claim so that the bound claim button reads the reward state again.
            PropertyChanged(() => RewardAvailable);
            DataCenter.InboxModel.UpdateMessages();
            DataCenter.OpenChestQueue.Start(tasks);
        }
    }
}
