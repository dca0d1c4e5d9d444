/*
 * Chooses the single invite reward shown in the task list and what claiming it does. Init tries
 * three cases in order: a claimable count-based reward, then an invited user with a pending level
 * reward, then a preview of the next count goal or of the level reward. The first case that
 * applies sets up either the take item with a claim callback or the preview item. ClaimReward runs
 * the stored callback, reruns Init with the saved dependencies and asks the task list to refresh
 * its count. The tooltip is initialised here and disposed together with this mediator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Auth;
using Elravan.Locale;
using Rambo.Gui.Canvases;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class InviteRewardsMediator : MonoBehaviour, IDisposable
    {
        #region Serialized fields

        [SerializeField] private InviteRewardTaskItem _rewardItem;
        [SerializeField] private InviteRewardTaskItem _takeItem;

        [SerializeField] private InviteRewardsTooltip _tooltip;

        #endregion

        /// <summary>
        /// Set by SetupTakeReward and invoked by ClaimReward.
        /// </summary>
        private Action _claimCallback;

        public InviteRewardsTooltip Tooltip { get { return _tooltip; } }

        private ScreenMain _screenMain;

        private IDataCenter _dataCenter;
        private ISharedLogic _logic;
        private IGuiManager _guiManager;
        private TaskListMediator _taskList;
        private IAuthManager _authManager;

        public void Init(IDataCenter dataCenter, ISharedLogic logic, IAuthManager authManager, IGuiManager guiManager, TaskListMediator taskList, ScreenMain screenMain)
        {
            _dataCenter = dataCenter;
            _logic = logic;
            _authManager = authManager;
            _guiManager = guiManager;
            _taskList = taskList;
            _screenMain = screenMain;

            _tooltip.Init(_logic, _authManager, _guiManager);

            var inviteDefs = logic.Defs.invites.byCount;

            int usersCount = logic.Data.self.invites.users.Count;

            // -1 means no matching index was found.
            int countToShow = -1;

            if (_logic.Queries.GetRegisterRewardCount() > 0)
            {
                // Takes the first index that is unclaimed and whose userCount has been reached;
                // for example, with userCounts {1, 3, 5}, four users and index 0 claimed, index 1
                // is chosen.
                for (int i = 0; i < inviteDefs.Length; ++i)
                {
                    bool claimed = logic.Data.self.invites.claimedRewards.Contains(i);
                    var closed = usersCount < inviteDefs[i].userCount || claimed;
                    if (closed)
                        continue;
                    countToShow = i;
                    break;
                }
                if (countToShow != -1)
                {
                    var inviteDef = inviteDefs[countToShow];
                    // The lambda captures countToShow, which keeps its value because Init returns
                    // straight after this setup.
                    Action callback = () => { _logic.Commands.ClaimRegisterReward(countToShow, null); };
                    if (inviteDef.reward.chest != null)
                    {
                        callback = () => _logic.Commands.ClaimRegisterReward(countToShow, () => InitOpenChestQueue(inviteDef.reward.chest.id));
                    }
                    SetupTakeReward(inviteDef.reward, "invite_tasks_take_reward_label".TryGet(), callback);
                    return;
                }
            }

            if (_logic.Queries.GetLevelRewardCount() > 0)
            {
                // A user entry with value 1 has a pending level reward, and the first such user is
                // the one offered; the value 2 is what the max-level count below tallies.
                foreach (var user in logic.Data.self.invites.users)
                {
                    var userId = user.Key;
                    var claimed = user.Value;
                    if (claimed != 1) continue;
                    Action callback = () =>
                    {
                        _logic.Commands.ClaimLevelReward(userId, null);
                    };
                    if (_logic.Defs.invites.byLevel.chest != null)
                    {
                        // The chest id is copied into a local before the lambda captures it.
                        var chestId = _logic.Defs.invites.byLevel.chest.id;
                        callback = () =>
                        {
                            _logic.Commands.ClaimLevelReward(userId, () => InitOpenChestQueue(chestId));
                        };
                    }
                    SetupTakeReward(
                        _logic.Defs.invites.byLevel,
                        "invite_tasks_take_reward_label".TryGet(),
                        callback);
                    return;
                }
            }

            // No reward can be taken, so the preview shows the first goal not yet reached,
            // together with the number of users still needed: userCount 5 with 3 users gives 2.
            countToShow = -1;
            for (int i = 0; i < logic.Defs.invites.byCount.Length; ++i)
            {
                if (usersCount >= inviteDefs[i].userCount)
                    continue;
                countToShow = i;
                break;
            }
            if (countToShow != -1)
            {
                SetupShowReward(inviteDefs[countToShow].reward, "invite_tasks_invite_more".TryGet(inviteDefs[countToShow].userCount - usersCount));
            }
            else
            {
                // Every count goal has been reached. If the users with value 2 number at least
                // maxCount, no reward is shown; otherwise the level reward is previewed with its
                // one-based level, rewardLevel + 1.
                var withMaxLevel = 0;
                foreach (var user in _logic.Data.self.invites.users)
                {
                    if (user.Value == 2)
                        withMaxLevel++;
                }
                if (withMaxLevel >= _logic.Defs.invites.maxCount)
                {
                    SetupShowReward(null, "invited_friends_level_max_reached_desc".TryGet());
                }
                else
                {
                    SetupShowReward(_logic.Defs.invites.byLevel, "invite_tasks_wait_for_level".TryGet(_logic.Defs.invites.rewardLevel + 1));
                }
            }
        }

        private void InitOpenChestQueue(string id)
        {
            var openChestTask = new OpenChestTask(_logic, _guiManager, _dataCenter);
            openChestTask.InitOpenChest(id);
            _dataCenter.OpenChestQueue.Start(new List<OpenChestTask> { openChestTask });
        }

        public void Dispose()
        {
            _tooltip.Dispose();
        }

        /// <summary>
        /// The total number of pending rewards, count-based plus level-based.
        /// </summary>
        public int GetCount()
        {
            return _logic.Queries.GetRegisterRewardCount() + _logic.Queries.GetLevelRewardCount();
        }

        private void SetupShowReward(InviteRewardDef reward, string desc)
        {
            _takeItem.gameObject.SetActive(false);
            _rewardItem.gameObject.SetActive(true);
            _rewardItem.Init(reward, _logic, desc);
        }

        private void SetupTakeReward(InviteRewardDef reward, string desc, System.Action callback)
        {
            _takeItem.gameObject.SetActive(true);
            _rewardItem.gameObject.SetActive(false);
            _takeItem.Init(reward, _logic, desc);
            _claimCallback = callback;
        }

        public void ClaimReward()
        {
            if (_claimCallback != null)
            {
                _claimCallback();
            }
            // Rerunning Init picks the next reward to display from the current data, and the task
            // list's count is refreshed afterwards.
            Init(_dataCenter, _logic, _authManager, _guiManager, _taskList, _screenMain);
            _taskList.UpdateCount();
        }

        public void ToggleHandler(bool on)
        {
            if (on)
            {
                // The tooltip always docks to the preview item.
                _tooltip.Show(_rewardItem.transform);
            }
            else
            {
                _tooltip.Hide();
            }
        }

        public void ShowRewardsInfo()
        {
            _guiManager.ShowDialog<InviteInfoDialog>().Init();
            if (_screenMain != null)
            {
                _screenMain.CloseTasks();
            }
        }
    }
}
