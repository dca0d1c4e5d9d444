/*
 * Supplies the headhunting top list. OnShow subscribes to EventPeriodChanged and starts a clan
 * member load through the player info manager. The load's callback, SortMembers, attaches each
 * member's headhunting points, sorts them and notifies ShowMembers. OnHide and OnDispose stop the
 * load queue, and _destroyed makes callbacks that arrive late return without effect.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Clan;
using Rambo.Clans.Data;
using Rambo.Models.Headhunting;
using Rambo.Services.ModelServices;
using Rambo.Social;
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
    public class ClanHeadhantingTopViewModel : ViewModelBase
    {
        private List<ClanMemberData> _members = new List<ClanMemberData>();
        private TaskQueue<IRatingTask> _taskQueue;
        /// <summary>
        /// Asks for a forced reload on the next InitRating and is cleared whenever a sorted result
        /// arrives.
        /// </summary>
        private bool _forceUpdateMembers;
        private bool _destroyed;

        public ClanHeadhantingTopViewModel(IViewModelFactory factory) :
            base(factory)
        {
        }

        public void OnShow()
        {
            // Removing before adding keeps repeated OnShow calls from attaching the handler twice.
            DataCenter.HeadhuntingModel.EventPeriodChanged -= UpdateContent;
            DataCenter.HeadhuntingModel.EventPeriodChanged += UpdateContent;
            UpdateContent();
        }

        public void OnHide()
        {
            if (DataCenter != null)
            {
                DataCenter.HeadhuntingModel.EventPeriodChanged -= UpdateContent;
            }

            if (_taskQueue != null)
            {
                // Stops a pending load, and clearing the field lets later OnHide calls skip this
                // step.
                _taskQueue.StopImmediately();
                _taskQueue = null;
            }
        }

        public bool NoResultTextVisible
        {
            get { return DataCenter.HeadhuntingModel.IsMembersEmpty(); }
        }

        public string NoResultText
        {
            get
            {
                var result = DataCenter.HeadhuntingModel.IsActive(Logic.Clan)
                    ? "clan_hh_no_members_in_event"
                    : "clan_hh_event_not_active";
                return result.Localize();
            }
        }

        private void UpdateContent()
        {
            InitRating();
            PropertyChanged(() => NoResultTextVisible);
            PropertyChanged(() => NoResultText);
        }

        /// <summary>
        /// Each member is converted to ClanMemberData with its role, and SortMembers receives the
        /// finished list.
        /// </summary>
        private void LoadMembers(bool forceUpdate)
        {
            _taskQueue = PlayerInfoManager.GetClanMemberTop<ClanMember, ClanMemberData>(
                Logic.Clan.id, Logic.Clan.members,
                forceUpdate,
                (data, clanMember) => 
                    new ClanMemberData(data, ClanMemberRole.Create(clanMember), null, false),
                SortMembers);
        }

        private void InitRating()
        {
            if (Logic.Clan != null && Logic.Clan.headhunting != null && !NoResultTextVisible)
            {
                // Nothing loads when the model reports no members. A forced update is requested
                // when the clan shown is not the player's own clan or when the flag is set.
                LoadMembers(Logic.Clan.id != Logic.Data.self.clanId || _forceUpdateMembers);
            }
        }

        private void SortMembers(List<ClanMemberData> members)
        {
            // The load callback can arrive after disposal; returning here keeps it from refilling
            // the cleared list or raising notifications.
            if (_destroyed)
            {
                return;
            }
            
            _members = members;
            _forceUpdateMembers = false;
            var hasHeadhuntingData = Logic.Clan.headhunting != null;
            _members.ForEach(member =>
            {
                // Members without a headhunting entry get -1, which the view uses to leave them
                // out.
                if (hasHeadhuntingData && Logic.Clan.headhunting.members.ContainsKey(member.PlayerData.UserId))
                {
                    member.ClanChestPoints =
                        Logic.Clan.headhunting.members[member.PlayerData.UserId].points;
                }
                else
                {
                    member.ClanChestPoints = -1;
                }
            });
            // Sorts by points, highest first, and breaks ties with ClanMemberData's own comparison
            // reversed. Example: points 50, 80, -1 become 80, 50, -1.
            _members.Sort((m1, m2) =>
                    {
                        int diff =
                            -m1.ClanChestPoints.CompareTo(m2.ClanChestPoints);
                        if (diff == 0)
                            return -m1.CompareTo(m2);
                        else
                            return diff;
                    }
            );
            PropertyChanged(() => ShowMembers);

        }

        public List<ClanMemberData> ShowMembers
        {
            get { return _members; }
        }


        protected override void OnDispose()
        {
            base.OnDispose();
            // OnHide runs after base disposal and checks DataCenter for null before unsubscribing.
            OnHide();
            _members.Clear();
            _destroyed = true;
        }

        /// <summary>
        /// Resolved from the container on every access.
        /// </summary>
        private IPlayerInfoManager PlayerInfoManager
        {
            get { return Use<IPlayerInfoManager>(); }
        }
    }
}
