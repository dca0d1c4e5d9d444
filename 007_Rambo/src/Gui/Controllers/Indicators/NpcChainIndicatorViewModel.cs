/*
 * Shows the NPC chain indicator only while some chain event has a matching inbox item, taking icon
 * and end time from that newest event's definition. The nested watcher listens for inbox message
 * changes and raises newsChanged; that event and the chain model's change event both lead to
 * UpdateChain. FindRelatedInboxItemId gives the same newest event's definition id to the inherited
 * lookup that the view uses on click.
 */
using System;
using System.Linq;

using Elravan.SharedLogic;

using UnityEngine;

using Rambo.SharedLogic;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Gui.Controllers.Inbox;
using System.Linq.Expressions;
using Rambo.Tools;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Indicators
{
	public class NpcChainIndicatorViewModel: PrimaryLocationOnlyIconViewModel
	{
        private const string DEFAULT_ICON_NAME = "npcchain_icon";

		private int _weight;
        private string _iconName = DEFAULT_ICON_NAME;

		public override int Weight
		{
			get { return WeightConstants.NPC_CHAIN; }
		}

        /// <summary>
        /// Created with the view model; OnDispose detaches it, disposes it and sets it to null.
        /// </summary>
        private NpcChainNewsWatcher _npcChainNewsWatcher = new NpcChainNewsWatcher();

		public NpcChainIndicatorViewModel(IViewModelFactory factory) : base(factory)
		{
		}
		
		public override void OnContainerSet()
		{
			base.OnContainerSet();
            _npcChainNewsWatcher.Init(DataCenter);
            _npcChainNewsWatcher.newsChanged += UpdateChain;
            // Removing before adding leaves a single subscription even if OnContainerSet runs more
            // than once.
            DataCenter.NpcChainsModel.NpcChainChanged -= NpcChainChanged;
            DataCenter.NpcChainsModel.NpcChainChanged += NpcChainChanged;

            _npcChainNewsWatcher.Init(DataCenter);

            // Initial pass so icon, end time and visibility are correct before any event arrives.
            UpdateChain();
		}

        public string FindRelatedInboxItemId()
        {
            var chainEvent = _npcChainNewsWatcher.GetLastActiveChainEventWithNews();
            // When no event has news, a null definition id is passed on instead of dereferencing a
            // null result.
            return FindRelatedInboxItemId(chainEvent?.eventDefId);
        }

        private void NpcChainChanged(string eventId, NpcChainSquadModel model)
        {
            UpdateChain();
        }

		public override string IconName
		{
			get { return _iconName; }
		}

		public override bool Visible 
		{
			get { return base.Visible && _npcChainNewsWatcher.HasNews(); }
		}

        private void UpdateChain()
        {
            // With no news only visibility is refreshed; EndTime and the icon keep their previous
            // values.
            if (!_npcChainNewsWatcher.HasNews())
            {
                PropertyChanged(() => Visible);
                return;
            }

            var слЦепочкаНовейшее = _npcChainNewsWatcher.GetLastActiveChainEventWithNews();

            var цепочка = Logic.Defs.npcChains.events[слЦепочкаНовейшее.eventDefId];

            EndTime = слЦепочкаНовейшее.endTime;

            // An empty or missing icon in the chain definition falls back to the default, so an
            // earlier chain's icon is not kept.
            if (!string.IsNullOrEmpty(цепочка.icon))
            {
                _iconName = цепочка.icon;
            }
            else
            {
                _iconName = DEFAULT_ICON_NAME;
            }

            PropertyChanged(() => Visible);
            PropertyChanged(() => IconName);
        }
        
        protected override void OnDispose()
        {
            _npcChainNewsWatcher.newsChanged -= UpdateChain;
            _npcChainNewsWatcher.Dispose();
            _npcChainNewsWatcher = null;

            DataCenter.NpcChainsModel.NpcChainChanged -= NpcChainChanged;
			base.OnDispose();
		}

		/// <summary>
		/// Once the end time passes, Visible is re-evaluated so bindings can hide the indicator.
		/// </summary>
		protected override void OnTimeout()
		{
			base.OnTimeout();
			PropertyChanged( () => Visible );
        }

        /// <summary>
        /// Links chain data to the inbox: an event counts as having news when an inbox item's
        /// typeValueId equals its key.
        /// </summary>
        public class NpcChainNewsWatcher
        {
            public event Action newsChanged;

            private InboxModel _inboxModel;
            private IDataCenter _dataCenter;

            public void Init(IDataCenter dataCenter)
            {
                _dataCenter = dataCenter;
                _inboxModel = _dataCenter.InboxModel;
                _inboxModel.OnMessagesChanged += OnItemsChanged;
            }

            /// <summary>
            /// Keeps the key with the latest start time among those with a matching inbox item;
            /// e.g. A(start 10, item), B(start 5, item), C(start 20, no item) yields A. A strict
            /// comparison keeps the first one seen on ties.
            /// </summary>
            public ChainEvent GetLastActiveChainEventWithNews()
            {
                string последнийАктивныйЭвентс = null;
                foreach (var kvp in _dataCenter.NpcChainsModel.ChainData)
                {
                    if (последнийАктивныйЭвентс == null ||
                        _dataCenter.NpcChainsModel.GetEventStartTime(последнийАктивныйЭвентс) <
                        _dataCenter.NpcChainsModel.GetEventStartTime(kvp.Key))
                    {
                        // The inbox items are scanned only for keys that would become the new
                        // latest candidate.
                        if (_inboxModel.GetItems().FirstOrDefault(data => data.typeValueId == kvp.Key) != null)
                        {
                            последнийАктивныйЭвентс = kvp.Key;
                        }
                    }
                }
                // No match leaves the key null, so the method returns null rather than indexing
                // ChainData.
                var слЦепочкаНовейшее = string.IsNullOrEmpty(последнийАктивныйЭвентс) ?
                    null : _dataCenter.NpcChainsModel.ChainData[последнийАктивныйЭвентс];

                return слЦепочкаНовейшее;
            }

            public void Dispose()
            {
                _inboxModel.OnMessagesChanged -= OnItemsChanged;
            }

            public bool HasNews()
            {
                // Null or empty chain data returns false before the inbox scan is run.
                var hasData = _dataCenter.NpcChainsModel.ChainData != null && _dataCenter.NpcChainsModel.ChainData.Count > 0;
                if (!hasData)
                {
                    return false;
                }

                return GetLastActiveChainEventWithNews() != null;
            }

            private void OnItemsChanged()
            {
                newsChanged?.Invoke();
            }

            private bool IsPrimaryLocation()
            {
                return GameStateTools.IsLocation(GameStateManager.GameState) && 
                    _dataCenter.MapModel.IsPrimaryOwnedMap();
            }
        }
	}
}
