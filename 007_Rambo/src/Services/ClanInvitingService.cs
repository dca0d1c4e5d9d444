/*
 * Repeatedly offers the player a dialog inviting them to a clan. Init schedules a first invitation
 * after the configured delay. When it fires, a random active clan is taken from a cached list,
 * which is loaded through ClanListRequest when empty, and the dialog is shown once the location is
 * idle. Closing the dialog schedules the next attempt. Scheduling stops once the player has been
 * in a clan this session, once clans or invitations are unavailable, or once the player counts as
 * a deserter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Clans;
using Rambo.Common;
using Rambo.Gui.Controllers.Clans;
using Rambo.Models;
using Rambo.Services;
using Rambo.Services.ModelServices;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using Elravan.Common;
using Elravan.Server;
using Elravan.Log;
using Rambo.SharedLogic;
using Rambo.Services.PendingManager;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Services
{
    public class ClanInvitingService : ServiceBase, IClanInvitingService, IResettable
    {
        /// <summary>
        /// Clans still to offer; each invitation removes the one it uses.
        /// </summary>
        private IList< ClanDataBase > _clansData;
        private ITickEvent _inviteTickEvent;
        private ICancelable _clansDataLoading;

        /// <summary>
        /// Unsubscribing is guarded because Logic.Data may be null. The pending load and the
        /// scheduled tick are dropped in either case.
        /// </summary>
        void IResettable.Reset()
        {
            if( Logic.Data != null )
            {
                Logic.Data.selfChanged -= OnSelfChanged;
                Logic.Data.self.clanIdChanged -= OnClanIdChanged;
            }
            CancelClansDataLoading();
            DisposeInviteTickEvent();
        }

        private ISharedLogic Logic
        {
            get { return Use<ISharedLogic>(); }
        }

        private IPendingManager PendingManager
        {
            get { return Use< IPendingManager >(); }
        }

        private IGuiManager GuiManager
        {
            get { return Use< IGuiManager >(); }
        }

        private IDataCenter DataCenter
        {
            get { return Use< IDataCenter >(); }
        }

        private ClanInvitingParameters Parameters
        {
            get { return Logic.Defs.clanInvitingParameters; }
        }

        /// <summary>
        /// Only ever set to true after Init, so leaving a clan does not turn invitations back on.
        /// </summary>
        private bool WasInClanThisSession
        {
            get;
            set;
        }

        private bool IsInvitationsEnabled
        {
            get { return Logic.Queries.IsClanInvitationsEnabled(); }
        }

        private bool IsClansAvailable
        {
            get { return Logic.Queries.IsClansAvailable(); }
        }

        private bool IsDeserter
        {
            get { return Logic.Queries.IsDeserter( Logic.TimeProvider.GetTime() ); }
        }

        /// <summary>
        /// Checked both before scheduling and again just before showing the dialog, since the state
        /// can change while waiting.
        /// </summary>
        private bool CanInvite
        {
            get { return IsClansAvailable && IsInvitationsEnabled && !WasInClanThisSession && !IsDeserter; }
        }

        /// <summary>
        /// The new self object needs its own clanIdChanged subscription. Calling the handler at
        /// once covers a clan id that is already set.
        /// </summary>
        private void OnSelfChanged( lanvetor.rambo.gameData.PlayerData self )
        {
            self.clanIdChanged += OnClanIdChanged;
            OnClanIdChanged( self.clanId );
        }

        private void OnClanIdChanged( string clanId )
        {
            if( string.IsNullOrEmpty( clanId ) ) 
            {
                return;
            }

            WasInClanThisSession = true;
        }

        /// <summary>
        /// Closing the dialog restarts the cycle, with Parameters.coldown as the delay.
        /// </summary>
        private void OnInvitingDialogClosed( IView dialog )
        {
            Invite( Parameters.coldown );
        }

        private void DisposeInviteTickEvent()
        {
            if( _inviteTickEvent == null )
            {
                return;
            }

            _inviteTickEvent.Dispose();
            _inviteTickEvent = null;
        }

        private void CancelClansDataLoading()
        {
            if( _clansDataLoading == null )
            {
                return;
            }

            _clansDataLoading.Cancel();
            _clansDataLoading = null;
        }

        private void ShowInvitingDialog( ClanDataBase clanData )
        {
            var view = GuiManager.ShowDialog< ClanInvitingDialogView >();
            view.CloseHandler += OnInvitingDialogClosed;
            view.ViewModel.SetData( clanData );
        }

        /// <summary>
        /// Random.Range with ints excludes the upper bound, so with three cached clans idx is 0, 1
        /// or 2. The chosen clan is removed, so it is not offered again until the list is reloaded.
        /// </summary>
        private bool TryGetClan( out ClanDataBase clanData )
        {
            if( _clansData == null || _clansData.Count <= 0 )
            {
                clanData = null;
                return false;
            }

            int idx = UnityEngine.Random.Range( 0, _clansData.Count );
            clanData = _clansData[ idx ];
            _clansData.RemoveAt( idx );
            return true;
        }

        private bool FilterClanData( ClanDataBase clanData )
        {
            return clanData.isActive;
        }

        private ICancelable LoadClansData( Action< IList< ClanDataBase > > callback )
        {
            // Callers get this wrapper back, so CancelClansDataLoading can cancel a pending load
            // through ICancelable.
            var autoCancelableAction = new CancelableAction< IList< ClanDataBase > >( callback );

            PlayerModel playerModel = DataCenter.PlayerModel;
            var request = new ClanListRequest( null, true, playerModel.Level, playerModel.BattleRating, playerModel.Region,
                                              Parameters.minMembersCount, Parameters.maxMembersCount );
            request.Complete += _ => {
                var clansData = request.Entries.Where( FilterClanData ).ToList();
                autoCancelableAction.Handle( clansData );
            };
            request.Start();

            return autoCancelableAction;
        }

        private void FindClan( Action< ClanDataBase > callback )
        {
            ClanDataBase clanData;
            if( TryGetClan( out clanData ) )
            {
                callback( clanData );
                return;
            }

            // Any earlier load is cancelled before a new one starts. If the loaded list is empty,
            // the callback gets null and Invite logs that the clan is undefined.
            CancelClansDataLoading();
            _clansDataLoading = LoadClansData( clansData => {
                _clansData = clansData;
                TryGetClan( out clanData );
                callback( clanData );
            } );
        }

        private static void LogInvitingError( string reason )
        {
            Tracer.Log( string.Format( "Can't invite player to clan: {0}", reason ), TagType.Clans );
        }

        private void Invite( ClanDataBase clanData )
        {
            if( clanData == null )
            {
                LogInvitingError( "clan is undefined" );
                return;
            }

            // The dialog waits for the LocationIdle pending event instead of appearing at once.
            PendingManager.Await( PendingEvent.LocationIdle, () => {
                if (!CanInvite)
                {
                    LogInvitingError("condition not met");
                    return;
                }
                ShowInvitingDialog(clanData);
            } );
        }

        private void Invite()
        {
            FindClan( Invite );
        }

        private void Invite( double delay )
        {
            DisposeInviteTickEvent();
            if( !CanInvite )
            {
                // When inviting is not allowed, no tick is scheduled, so the cycle ends here until
                // Init runs again.
                return;
            }
            _inviteTickEvent = Logic.GlobalTicks.AddIn( delay, Invite );
        }

        public void Init()
        {
            WasInClanThisSession = !string.IsNullOrEmpty( Logic.Data.self.clanId );
            Logic.Data.self.clanIdChanged += OnClanIdChanged;
            // The player's data comes anew (self) with each switch back to his own map.
            Logic.Data.selfChanged -= OnSelfChanged;
            Logic.Data.selfChanged += OnSelfChanged;
            Invite( Parameters.delay );
        }
    }
}
