/*
 * Supplies up to three top-score entries for one NPC chain event. SetEventId moves the
 * opponentsChanged subscription to the new event. It then either requests the top list at once
 * when opponents exist, or starts a periodic check that asks the model to update opponents. When a
 * non-null opponents array arrives, the periodic check is dropped and the top list is requested.
 * Results return as NpcChainTopUpdated events, subscribed in OnContainerSet, and only those for
 * the current event update TopEntries. Disposal removes the subscription and the periodic token.
 */
using Elravan.Common;
using Rambo.Server;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Social;
using lanvetor.rambo.gameData;
using lanvetor;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Rambo.Gui.Controllers {
	public class NpcChainScreenTopPointsViewModel : ViewModelBase {
		private const           int MaxEntriesCount           = 3;
		private const           int MatchmakingCheckPeriod    = 60000;

		private       string          _eventId;
		private       ITickEvent      _matchmakingCheckToken;

		public NpcChainScreenTopPointsViewModel(IViewModelFactory factory) : base(factory) {
		}

		bool HasOpponents => DataCenter.NpcChainsModel.HasOpponents(_eventId);


		public override bool                              CanRefreshBindings => false;

		public IEnumerable<NpcChainTopEntry>              TopEntries          { get; private set; }

		private void TopUpdated(NpcChainTopUpdated parameters) {
			if (IsDisposed) {
				return;
			}

			if (_eventId != parameters.EventId) {
				return;
			}
			// Take defers enumeration; a top of five entries exposes only its first three.
			TopEntries = parameters.Top.Take(MaxEntriesCount);
			PropertyChanged(() => TopEntries);
		}

		private void OpponentsChanged(string[] opponents)
		{
			// A null array leaves any periodic matchmaking check running.
			if(opponents == null)
				return;
			    
			UnscribePeriodicMatchmakingCheck();
			RefreshTop();
		}

		private void RefreshTop() {
			// Requires a score record for the event in npcChainScores, whose id is sent along with
			// the event id.
			string npcChainId = Logic.Data.self.npcChainScores[_eventId].id;
			Use<IPlayerInfoManager>().RefreshNpcChainTop(_eventId, npcChainId);
		}

		private void Unscribe()
		{
			// Detaches only while the model still knows the current event.
			if(!DataCenter.NpcChainsModel.Queries.HasEvent(_eventId))
				return;
			Logic.Data.self.npcChains[_eventId].opponentsChanged -= OpponentsChanged;
		}

		protected override void OnDispose() {
			base.OnDispose();
			Unscribe();
			UnscribePeriodicMatchmakingCheck();
		}

		public void SetEventId(string eventId)
		{
			Unscribe();
			
			_eventId = eventId;
			Logic.Data.self.npcChains[_eventId].opponentsChanged += OpponentsChanged;
			if(HasOpponents)
				RefreshTop();
			else
				SubscribePeriodicMatchmakingCheck();
		}

		private void SubscribePeriodicMatchmakingCheck()
		{
			// Disposing any earlier token first keeps at most one periodic check alive.
			UnscribePeriodicMatchmakingCheck();
			_matchmakingCheckToken = Use<ITickingService>().Local.AddPeriodical(MatchmakingCheckPeriod, true, TryUpdateOpponents);
		}

		private void UnscribePeriodicMatchmakingCheck()
		{
			if(_matchmakingCheckToken == null)
				return;
			_matchmakingCheckToken.Dispose();
			_matchmakingCheckToken = null;
		}

		private void TryUpdateOpponents()
		{
			DataCenter.NpcChainsModel.TryUpdateOpponents(_eventId);
		}

		public override void OnContainerSet() {
			base.OnContainerSet();

			//Subscribe and handle model events
			Use<IEventDispatcher>().Subscribe<NpcChainTopUpdated>(this, TopUpdated);
		}
	}
}
