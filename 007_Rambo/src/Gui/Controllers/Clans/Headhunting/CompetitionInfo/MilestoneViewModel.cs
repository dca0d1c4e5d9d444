/*
 * View model for one milestone marker on the clan's headhunting progress line. Setting Points
 * locates the milestone and raises change notices for every property that depends on it.
 * CurrrentMilestoneProgress combines the clan's points, the user's received rewards and
 * final-reward expiry into one of three states. The model and member events that can change that
 * state are subscribed in OnContainerSet and removed in OnDispose. Each event re-announces the
 * state to the bound view.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Models.Headhunting;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
    public class MilestoneViewModel : HeadhuntingMovableViewModel
    {
        public enum MilestoneProgress
        {
            ChestClosed,
            Passed,
            ChestOpened,
        }

        /// <summary>
        /// Properties that are re-announced whenever Points is set, because each of them is derived
        /// from _points.
        /// </summary>
        private readonly Expression<Func<object>>[] _pointsChanged;

        public MilestoneViewModel(IViewModelFactory factory) : base(factory)
        {
            // -1 marks "no milestone assigned yet". It hides the view and blocks binding refresh
            // until Points is set.
            _points = -1;
            _pointsChanged = new Expression<Func<object>>[]
            {
                () => Points,
                () => IsVisible,
                () => ChestIsReady,
                () => CurrrentMilestoneProgress,
                () => IsOpened,
            };
        }

        public override bool CanRefreshBindings
        {
            get
            {
                return _points != -1;
            }
        }

        public bool IsVisible
        {
            get
            {
                return _points >= 0;
            }
        }

        /// <summary>
        /// Not visible gives ChestClosed. Opened or expired gives ChestOpened. Reached gives
        /// Passed, and otherwise ChestClosed. For example, with the clan at 120 points and the
        /// milestone at 100, it is Passed; if the user already holds that chest index, it is
        /// ChestOpened.
        /// </summary>
        public MilestoneProgress CurrrentMilestoneProgress
        {
            get
            {
                if (!IsVisible)
                {
                    return MilestoneProgress.ChestClosed;
                }

                if (IsOpened || IsRewardExpired)
                {
                    return MilestoneProgress.ChestOpened;
                }

                return ChestIsReady ? MilestoneProgress.Passed : MilestoneProgress.ChestClosed;
            }
        }

        private bool IsOpened
        {
            get
            {
                ClanHeadhuntingMemberData member = HeadhuntingMember;
                return member != null && member.receivedRewardIdxs.Contains(GetChestIndex());
            }
        }

        private bool IsRewardExpired
        {
            get
            {
                return ChestIsReady && this.Use<IDataCenter>().HeadhuntingModel.IsFinalRewardExpired();
            }
        }

        /// <summary>
        /// Null when the clan has no headhunting or the current player is not among its members.
        /// </summary>
        private ClanHeadhuntingMemberData HeadhuntingMember
        {
            get
            {
                ISharedLogic clan = this.Use<ISharedLogic>();

                return clan.Clan.HasHeadhunting() && clan.Clan.headhunting.members.ContainsKey(UserId) ?
                    clan.Clan.headhunting.members[UserId] :
                    null;
            }
        }

        private string UserId
        {
            get
            {
                return this.Use<IDataCenter>().PlayerModel.PlayerId;
            }
        }

        private bool ChestIsReady
        {
            get
            {
                var clan = Logic.Clan;

                return clan.HasHeadhunting() && clan.headhunting.points >= _points;
            }
        }

        private int _points;
        public int Points
        {
            get
            {
                return _points;
            }

            set
            {
                _points = value;
                foreach (var expression in _pointsChanged)
                {
                    PropertyChanged(expression);
                }
            }
        }

        /// <summary>
        /// Finds the chest by matching its point value, not by position. The first match wins, and
        /// First throws if no chest has these points.
        /// </summary>
        private int GetChestIndex()
        {
            var chestIndex = 
                this.Use<IDataCenter>().HeadhuntingModel.GetChestsData()
                    .Select((value, index) => new {index, value})
                    .First(p => p.value.points == _points)
                    .index;

            return chestIndex;
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            this.Use<IDataCenter>().HeadhuntingModel.PointsChanged += OnPointsChanged;
            this.Use<IDataCenter>().HeadhuntingModel.RewardExpired += OnRewardExpired;
            this.Use<IDataCenter>().HeadhuntingModel.AvailableChestRewardsChanged += OnAvailableChestRewardsChanged;
            
            // The member is looked up once here. A player who becomes a member later does not get
            // this subscription.
            ClanHeadhuntingMemberData member = HeadhuntingMember;
            if (member != null)
            {
                member.receivedRewardIdxsChanged += MemberOnReceivedRewardIdxsChanged;
            }
        }

        private void OnPointsChanged(int i)
        {
            PropertyChanged(() => CurrrentMilestoneProgress);
        }

        private void OnRewardExpired()
        {
            PropertyChanged(() => CurrrentMilestoneProgress);
        }

        private void OnAvailableChestRewardsChanged()
        {
            PropertyChanged(() => CurrrentMilestoneProgress);
        }

        private void MemberOnReceivedRewardIdxsChanged(int[] ints)
        {
            PropertyChanged(() => CurrrentMilestoneProgress);
        }

        public MilestoneInfoViewModel GetInfoViewModel()
        {
            MilestoneInfoViewModel infoViewModel = CreateChildViewModel<MilestoneInfoViewModel>();
            infoViewModel.ChestIndex = GetChestIndex();

            return infoViewModel;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            this.Use<IDataCenter>().HeadhuntingModel.PointsChanged -= OnPointsChanged;
            this.Use<IDataCenter>().HeadhuntingModel.RewardExpired -= OnRewardExpired;
            this.Use<IDataCenter>().HeadhuntingModel.AvailableChestRewardsChanged -= OnAvailableChestRewardsChanged;

            // The member is looked up again at disposal, so the handler is removed from whichever
            // member record exists now.
            ClanHeadhuntingMemberData member = HeadhuntingMember;
            if (member != null)
            {
                member.receivedRewardIdxsChanged -= MemberOnReceivedRewardIdxsChanged;
            }
        }
    }
}
