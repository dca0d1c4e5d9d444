/*
 * Feeds the clan headhunting board with its enemy list, attempt counts and the visibility and text
 * of several labels, all read from HeadhuntingModel and the clan's headhunting data. When the
 * container is set, it subscribes to the model's period, bases and active-bases events, to
 * per-item changes inside the bases and activeBases dictionaries, and to
 * Logic.BatchChangesApplied. Per-item changes only mark the board dirty, and the next applied
 * batch turns that into a single refresh. Whole-collection events refresh at once and subscribe to
 * the item events of the collection the clan now holds. The same setup asks the server for more
 * bases when the shared deficit query reports a shortfall, and OnDispose removes every
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.Common;
using Rambo.Gui.MvvmTimer;
using Rambo.Models.Headhunting;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
    public class ClanHeadhantingBoardViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by the two item-change handlers and read and cleared in BatchChangesApplied, so any
        /// number of item changes within one batch cost one refresh instead of one per item.
        /// </summary>
        private bool _basesDirty;

        public ClanHeadhantingBoardViewModel(IViewModelFactory factory) :
            base(factory)
        {
        }

        public override void OnContainerSet()
        {
            DataCenter.HeadhuntingModel.EventPeriodChanged += OnEventPeriodChanged;

            DataCenter.HeadhuntingModel.BasesChanged += OnBasesChanged;
            DataCenter.HeadhuntingModel.ActiveBasesChanged += OnActiveBasesChanged;
            SubscribeOnBaseChanged();
            SubscribeOnActiveBaseChanged();

            Logic.BatchChangesApplied += BatchChangesApplied;

            // The deficit check reads the own clan from ClanManager, while the subscriptions use
            // Logic.Clan. The shared query gets the active, standby, selectable and total base
            // counts, the event start and end, and the current time, and TryAddHhBases runs only
            // if the query returns true.
            if (DataCenter.ClanManager.OwnClan.HasHeadhunting())
            {
                var headhuntingData = DataCenter.ClanManager.OwnClan.headhunting;
                if (Logic.Queries.NeedToRefillBasesDeficit(headhuntingData.activeBases.Count,
                    headhuntingData.standbyBases.Count, headhuntingData.selectableBases.Count,
                    headhuntingData.bases.Count, headhuntingData.startTime, headhuntingData.endTime,
                    Logic.TimeProvider.GetTime()))

                {
                    Logic.ServerCommands.TryAddHhBases();
                }
            }
        }


        #region Subscription
        /// <summary>
        /// Subscribes only when the clan has headhunting data and a bases dictionary; otherwise
        /// nothing is attached, and the matching unsubscribe uses the same guard.
        /// </summary>
        private void SubscribeOnBaseChanged()
        {
            if (Logic.Clan.HasHeadhunting() && Logic.Clan.headhunting.bases != null)
            {
                Logic.Clan.headhunting.bases.ItemChanged += HeadhuntingBasesItemChanged;
            }
        }
        
        /// <summary>
        /// Detaches from whichever bases dictionary the clan holds at the moment of the call.
        /// </summary>
        private void UnscribeOnBaseChanged()
        {
            if (Logic.Clan.HasHeadhunting() && Logic.Clan.headhunting.bases != null)
            {
                Logic.Clan.headhunting.bases.ItemChanged -= HeadhuntingBasesItemChanged;
            }
        }
        
        private void SubscribeOnActiveBaseChanged()
        {
            if (Logic.Clan.HasHeadhunting() && Logic.Clan.headhunting.activeBases != null)
            {
                Logic.Clan.headhunting.activeBases.ItemChanged += HeadhuntingActiveBasesItemChanged;
            }
        }
        
        private void UnscribeOnActiveBaseChanged()
        {
            if (Logic.Clan.HasHeadhunting() && Logic.Clan.headhunting.activeBases != null)
            {
                Logic.Clan.headhunting.activeBases.ItemChanged -= HeadhuntingActiveBasesItemChanged;
            }
        }
        #endregion
        
        /// <summary>
        /// Called after the logic layer applies a batch of changes; the board refreshes only if an
        /// item of bases or activeBases changed since the last batch, and the flag is cleared
        /// either way.
        /// </summary>
        private void BatchChangesApplied()
        {
            if (_basesDirty)
            {
                OnEventPeriodChanged();            
            }
            
            _basesDirty = false;
        }

        private void HeadhuntingBasesItemChanged(string key, ClanHeadhuntingBaseData data)
        {
            _basesDirty = true;
        }

        private void HeadhuntingActiveBasesItemChanged(string key, int? data)
        {
            _basesDirty = true;
        }

        /// <summary>
        /// The dictionary argument is not used; the handler refreshes and then subscribes to item
        /// events of the bases dictionary currently on the clan.
        /// </summary>
        private void OnBasesChanged(DispatchingDictionary<string,ClanHeadhuntingBaseData, ClanHeadhuntingBaseData> a)
        {
            OnEventPeriodChanged();
            SubscribeOnBaseChanged();
        }
        private void OnActiveBasesChanged()
        {
            OnEventPeriodChanged();
            SubscribeOnActiveBaseChanged();
        }
        
        /// <summary>
        /// Enemies is notified first and every label property follows through OnNextMile, so one
        /// call refreshes the whole board.
        /// </summary>
        private void OnEventPeriodChanged()
        {
            PropertyChanged(() => Enemies);

            OnNextMile();
        }

        private void OnNextMile()
        {
            PropertyChanged(() => MileIsCompleted);
            PropertyChanged(() => NoParticipateEventLabelVisible);

            PropertyChanged(() => EnoughAttmpts);
            PropertyChanged(() => AttemptsText);
           
            PropertyChanged(() => NoBasesText);
            PropertyChanged(() => NoBasesLabelVisible);

            PropertyChanged(() => BuyableAttemptsLabelVisible);
            PropertyChanged(() => BuyableAttemptsCountText);
        }

        /// <summary>
        /// True only outside an active event when the user has chosen to skip, meaning the skip
        /// applies to the coming event.
        /// </summary>
        private bool IsSkipComingEventSelected
        {
            get
            {
                var model = DataCenter.HeadhuntingModel;
                return !model.IsActive(Logic.Clan) && model.SkipHeadhuntingState();
            }
        }

        /// <summary>
        /// True only during an active event in which the user does not take part.
        /// </summary>
        private bool NoParticipateInEvent
        {
            get
            {
                var isActive = DataCenter.HeadhuntingModel.IsActive(Logic.Clan);
                return isActive && !DataCenter.HeadhuntingModel.IsUserParticipateInEvent();
            }
        }

        /// <summary>
        /// Example: event active, 0 attacks left, user participating, no attacks to buy gives true;
        /// if CanByAttacks is true with 0 attacks, BuyableAttemptsLabelVisible is true and this
        /// turns false.
        /// </summary>
        public bool MileIsCompleted
        {
            get
            {
                var isActive = DataCenter.HeadhuntingModel.IsActive(Logic.Clan);
                return isActive && !EnoughAttmpts && !NoParticipateInEvent && !BuyableAttemptsLabelVisible;
            }
        }

        /// <summary>
        /// Covers both skip cases: not taking part in the running event, or a skip chosen while no
        /// event runs.
        /// </summary>
        public bool NoParticipateEventLabelVisible
        {
            get
            {
                return NoParticipateInEvent || IsSkipComingEventSelected;
            }
        }

        public bool EnoughAttmpts
        {
            get
            {
                var isActive = DataCenter.HeadhuntingModel.IsActive(Logic.Clan);
                return isActive && DataCenter.HeadhuntingModel.AttacksCount() > 0;
            }
        }

        /// <summary>
        /// EnoughAttmpts is false whenever the event is inactive, so this reduces to CanByAttacks
        /// outside an event.
        /// </summary>
        public bool BuyableAttemptsLabelVisible
        {
            get
            {
                var model = DataCenter.HeadhuntingModel;
                return model.CanByAttacks() &&  !EnoughAttmpts;
            }
        }

        public int BuyableAttemptsCountText
        {
            get
            {
                return DataCenter.HeadhuntingModel.BuyableAttacksCount();
            }
        }

        /// <summary>
        /// Keeps only active base keys that also exist in bases, ordered ascending by their
        /// nullable int value (a null value sorts first). Example: activeBases {a:2, b:1, c:0} with
        /// c missing from bases yields rows for b then a. Each read creates new child view models.
        /// </summary>
        public List<ClanHhNpcItemViewModel> Enemies
        {
            get
            {
                if (!DataCenter.HeadhuntingModel.IsActive(Logic.Clan))
                {
                    return new List<ClanHhNpcItemViewModel>();
                }
                
                var enemies = Logic.Clan.headhunting.activeBases
                    .Where((enemyBase) => Logic.Clan.headhunting.bases.ContainsKey(enemyBase.Key))
                    .OrderBy(b => b.Value)
                    .Select(enemyBase =>
                    {
                        var enemyVm = CreateChildViewModel<ClanHhNpcItemViewModel>();
                        enemyVm.BaseId = enemyBase.Key;

                        return enemyVm;
                    }).ToList();

                return enemies;
            }
        }
        
        /// <summary>
        /// Remaining attacks come first and the defs maximum second, so with 2 left of 5 the
        /// localized string receives (2, 5).
        /// </summary>
        public string AttemptsText
        {
            get
            {
                if (NoParticipateInEvent)
                {
                    return string.Empty;
                }
                var maxAttacks = Logic.Defs.headhunting.attacksCount;
                var remainAttacks = DataCenter.HeadhuntingModel.AttacksCount();
                return "clan_hh_attempts_count".Localize(remainAttacks, maxAttacks);
            }
        }
        
        /// <summary>
        /// The three conditions are checked in the same order as the branches of NoBasesText, so
        /// the last case, an active event with no active bases left, pairs with the
        /// all-bases-defeated text.
        /// </summary>
        public bool NoBasesLabelVisible
        {
            get
            {
                return !DataCenter.HeadhuntingModel.IsActive(Logic.Clan)
                       || DataCenter.HeadhuntingModel.IsMembersAbsent()
                       || Logic.Clan.headhunting.activeBases.Count <= 0;
            }
        }

        /// <summary>
        /// Does not check the active base count; the third text relies on NoBasesLabelVisible to be
        /// shown only when no active bases remain.
        /// </summary>
        public string NoBasesText
        {
            get
            {
                string result;
                if (!DataCenter.HeadhuntingModel.IsActive(Logic.Clan))
                {
                    result = "clan_hh_event_not_active".Localize();
                }
                else if (DataCenter.HeadhuntingModel.IsMembersAbsent())
                {
                    result = "clan_hh_no_members_in_event".Localize();
                }
                else
                {
                    result = "clan_hh_all_bases_defeated".Localize();
                }
                
                return result;
            }
        }

        /// <summary>
        /// Not taking part in a running event takes priority, and its text depends on the skip
        /// state; otherwise a skip chosen outside an event gives the skip text, and every other
        /// case gives an empty string.
        /// </summary>
        public string NoParticipateEventLabelText
        {
            get
            {
                var result = string.Empty;
                if (NoParticipateInEvent)
                {
                    if (DataCenter.HeadhuntingModel.SkipHeadhuntingState())
                    {
                        result = "clan_hh_user_in_skip_state".Localize();
                    }
                    else
                    {
                        result = "clan_hh_user_not_participate".Localize();
                    }
                }
                else if (IsSkipComingEventSelected)
                {
                    result = "clan_hh_user_in_skip_state".Localize();
                }

                return result;
            }
        }
        
        public string BuyableAttempsIcon
        {
            get
            {
                // Looks up the consumable def under a fixed key and returns its icon.
                return Use<ISharedLogic>().Defs.heroBoostConsumables["clanHhConsumable"].icon;
            }
        }

        /// <summary>
        /// Removes exactly the handlers added in OnContainerSet before the base cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            DataCenter.HeadhuntingModel.EventPeriodChanged -= OnEventPeriodChanged;
            DataCenter.HeadhuntingModel.BasesChanged -= OnBasesChanged;
            DataCenter.HeadhuntingModel.ActiveBasesChanged -= OnActiveBasesChanged;
            UnscribeOnBaseChanged();
            UnscribeOnActiveBaseChanged();
            Logic.BatchChangesApplied -= BatchChangesApplied;
            base.OnDispose();
        }
    }
}
