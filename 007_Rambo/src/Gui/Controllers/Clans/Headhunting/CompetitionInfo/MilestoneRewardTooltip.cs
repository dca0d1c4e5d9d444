/*
 * Shows the reward chest for one headhunting milestone in a tooltip, with its point threshold,
 * arrows to step between milestones and a collect button. Init selects the chest by index and
 * reads its points and rewards from the headhunting model. It also refreshes the image, button and
 * arrows. The arrows and the end of a collect call Init again. Point or expiry events mark the
 * view stale. The next batch of logic changes then redraws the chest image and the button once.
 * Collecting sends a server command, plays the reward animation, and re-initialises on the same
 * index.
 */
using System;
using System.Linq;
using Elravan.Locale;
using Rambo.Fx.Chest;
using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
    public class MilestoneRewardTooltip : ClanRewardTooltipBase
    {
        [SerializeField] private Text                   _pointsText;
        [SerializeField] private Button                 _collectBtn;
        [SerializeField] private Image                  _chestImage;
        [SerializeField] private Image                  _redLineImage;
        [SerializeField] private Sprite                 _chesAvailable;
        [SerializeField] private Sprite                 _chestUnavailable;

        /// <summary>
        /// Position of the shown chest in the model's chest list; every Points and Reward read
        /// indexes with it.
        /// </summary>
        private int _index;

        private IGuiManager  _guiManager;
        private IDataCenter  _dataCenter;

        /// <summary>
        /// Starts true, so batch updates do nothing until a point change or expiry event clears it.
        /// </summary>
        private bool _updated = true;

        /// <summary>
        /// True only for a headhunting member whose received reward indexes include this chest.
        /// </summary>
        private bool IsChestopened
        {
            get
            {
                return IsHeadhuntingMemeber &&
                       Logic.Clan.headhunting.members[Logic.Data.self.userId].receivedRewardIdxs.Contains(_index);
            }
        }

        private bool IsAchived
        {
            get
            {
                return Logic.Clan.headhunting.points >= Points;
            }
        }

        /// <summary>
        /// Expiry of the final reward counts only for a milestone the clan has already reached.
        /// </summary>
        private bool IsRewardExpired
        {
            get
            {
                return IsAchived && _dataCenter.HeadhuntingModel.IsFinalRewardExpired();
            }
        }

        /// <summary>
        /// The button shows only when every condition holds: member, reached, not expired, not yet
        /// opened, and at least one chest defined.
        /// </summary>
        private bool IsCollectAvailable
        {
            get
            {
                return IsHeadhuntingMemeber && 
                       !IsRewardExpired &&
                       !IsChestopened &&
                       IsAchived &&
                       _dataCenter.HeadhuntingModel.GetChestsData().Length > 0;
            }
        }

        private bool IsHeadhuntingMemeber
        {
            get
            {
                return Logic.Clan.headhunting.members.ContainsKey(Logic.Data.self.userId);
            }
        }

        private int Points
        {
            get
            {
                // Throws if _index is outside the chest list, so callers must keep it within
                // 0..MaxRewardIndex.
                return _dataCenter.HeadhuntingModel.GetChestsData()[_index].points;
            }
        }

        private CommonRewardDef Reward
        {
            get
            {
                return _dataCenter.HeadhuntingModel.GetChestsData()[_index].rewards;
            }
        }

        private bool IsLowPoints
        {
            get
            {
                return _dataCenter.HeadhuntingModel.IsUserLowPoints();
            }
        }

        /// <summary>
        /// Last valid chest index, or 0 when there are no chests. For example, with 3 chests it
        /// returns 2.
        /// </summary>
        private int MaxRewardIndex
        {
            get
            {
                if (_dataCenter.HeadhuntingModel.GetChestsData().Length == 0)
                {
                    return 0;
                }

                return _dataCenter.HeadhuntingModel.GetChestsData().Length - 1;
            }
        }

        private void Subscribe()
        {
            Logic.BatchChangesApplied += OnBatchChangesApplied;
            _dataCenter.HeadhuntingModel.RewardExpired += OnRewardExpired;
            _dataCenter.HeadhuntingModel.PointsChanged += OnPointsChanged;
        }

        /// <summary>
        /// Detaches only the animation-complete handler from the given chest sequence.
        /// </summary>
        private void Unscribe(IOpenChestSequence chestSequence)
        {
            chestSequence.Complete -= OnQueueComplete;
        }

        /// <summary>
        /// Does nothing before the first Init, because there are no subscriptions to remove yet.
        /// </summary>
        private void Unscribe()
        {
            if (_dataCenter == null)
            {
                return;
            }

            Unscribe(_dataCenter.OpenChestQueue);

            Logic.BatchChangesApplied -= OnBatchChangesApplied;
            _dataCenter.HeadhuntingModel.RewardExpired -= OnRewardExpired;
            _dataCenter.HeadhuntingModel.PointsChanged -= OnPointsChanged;
        }

        /// <summary>
        /// Redraws once per stale period. _updated is set first, so further batches are ignored
        /// until the next point or expiry event.
        /// </summary>
        private void OnBatchChangesApplied()
        {
            if (_updated)
            {
                return;
            }

            _updated = true;
            UpdateChestImage();
            UpdateCollectButton();
        }

        private void OnRewardExpired()
        {
            _updated = false;
        }

        private void OnPointsChanged(int points)
        {
            _updated = false;
        }

        public void Init(SharedLogic.ISharedLogic logic, int chestIndex, IDataCenter dataCenter, IGuiManager guiManager)
        {
            // Init runs again on every arrow click and after each collect. Unsubscribing first
            // keeps the handlers from being attached twice.
            Unscribe();

            _index = chestIndex;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            Logic = logic;

            Subscribe();

            UpdateChestImage();
            UpdatePoints();
            UpdateCollectButton();
            UpdateNavigation();

            // A chest with no reward definition removes this component before the base tooltip is
            // filled in.
            if (Reward == null)
            {
                Destroy(this);
                return;
            }

            Init(logic, Reward);
            RebuildLayout();
        }

        private void RebuildLayout()
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.RectTransform());
        }

        private void UpdateNavigation()
        {
            // Hides the left arrow at the first chest and the right arrow at the last.
            _leftArrow.gameObject.SetActive(_index > 0);
            _rightArrow.gameObject.SetActive(_index < MaxRewardIndex);
        }

        private void UpdatePoints()
        {
            _pointsText.text = Points.ToString();
        }

        private void UpdateCollectButton()
        {
            if (_collectBtn == null)
            {
                return;
            }

            // The layout is rebuilt only when the button's visibility actually flips, since that
            // changes the tooltip's size.
            bool state = _collectBtn.gameObject.activeSelf;

            _collectBtn.gameObject.SetActive(IsCollectAvailable);

            if (state != _collectBtn.gameObject.activeSelf)
            {
                RebuildLayout();
            }
            
            // When the user's points are low, the button stays visible but is greyed out.
            GuiEffect.DesaturateEnable(IsLowPoints, _collectBtn.gameObject, this);
        }

        private void UpdateChestImage()
        {
            if (_chestImage == null)
            {
                return;
            }

            _chestImage.sprite = (IsCollectAvailable) ? _chesAvailable : _chestUnavailable;
            _chestImage.SetNativeSize();
            _redLineImage.enabled = IsChestopened || IsRewardExpired;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            _collectBtn.onClick.AddListener(CollectReward);
        }

        private void CollectReward()
        {
            // The button state is refreshed before the low-points check, so the click also
            // corrects a stale button.
            UpdateCollectButton();

            if (IsLowPoints)
            {
                LocalizedString lowPointsMessage = "clan_headhunting_low_points_alert".Localize();
                _guiManager.ShowAlert(lowPointsMessage);
                return;
            }
            
            Logic.ServerCommands.CollectHeadhuntingChest(_index, OnChestRecieved);
        }

        /// <summary>
        /// A null result is shown as a not-a-member warning. Otherwise the chest's rewards and the
        /// returned hero rewards are animated.
        /// </summary>
        private void OnChestRecieved(int[] heroRewards)
        {
            if (heroRewards == null)
            {
                _guiManager.ShowWarning("clan_command_error_NotAMember".Localize());
                return;
            }

            OpenChestManager animationQueue = new OpenChestManager(Logic);

            animationQueue.ShowCommonReward(Reward, heroRewards, OnQueueComplete);
        }

        /// <summary>
        /// After the animation, Init at the same index redraws the chest as opened.
        /// </summary>
        private void OnQueueComplete(IBattleEndRewardAnimationTask task)
        {
            Unscribe(_dataCenter.OpenChestQueue);
            Init(Logic, _index, _dataCenter, _guiManager);
        }

        protected override void OnDispose()
        {
            Unscribe();
            base.OnDispose();
        }

        /// <summary>
        /// The arrows keep the index in range, because each one is hidden at its end of the list.
        /// </summary>
        protected override void LeftClicked()
        {
            Init(Logic, _index - 1, _dataCenter, _guiManager);
        }

        protected override void RightClicked()
        {
            Init(Logic, _index + 1, _dataCenter, _guiManager);
        }
    }
}
