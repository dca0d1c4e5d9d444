/*
 * View model for the NPC chain top list of one event. SetEventId binds it to an event: it moves
 * the opponents subscription to that event and shows a throbber. If opponents exist it requests
 * the top at once; otherwise it shows a matching hint and asks for opponents, and a later
 * opponents change requests the top. Results arrive through the NpcChainTopUpdated event
 * subscribed in OnContainerSet; they replace the list and hide the throbber.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.NpcChain.Data;
using Rambo.Services.ModelServices.Events;
using Rambo.Social;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class NpcChainTopPointsViewModel : ViewModelBase
    {
        private const string MatchingThrobberHint = "npc_chain_matching";

        private string _eventId;

        public NpcChainTopPointsViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        bool HasOpponents => DataCenter.NpcChainsModel.HasOpponents(_eventId);

        public override bool CanRefreshBindings => false;

        public bool IsNightmareEvent => Logic.Queries.NpcChain.IsNightmareEvent(_eventId);

        public LocalizedString HelpDescription => DataCenter.NpcChainsModel.GetTopHelpDescription(_eventId);

        public bool ThrobberVisible { get; private set; }

        public string ThrobberHint { get; private set; }

        public List<NpcChainTopPointsElementData> TopElementsData { get; private set; }

        private void TopUpdated(NpcChainTopUpdated parameters)
        {
            if (IsDisposed)
            {
                return;
            }
            // Results for other events are ignored, since the dispatcher delivers every top update
            // to this subscriber.
            if (_eventId != parameters.EventId)
            {
                return;
            }

            string chainName = Logic.Queries.NpcChain.GetCurrentStage(_eventId).chain;
            // The cell count of the current stage's chain is used as the maximum progress for
            // every row.
            Dictionary<int, NpcChainCell> cells = DataCenter.Defs.npcChains.chains[chainName];

            List<NpcChainTopPointsElementData> elements = new List<NpcChainTopPointsElementData>();

            // Places follow the order of parameters.Top, starting at 1; three entries become
            // places 1, 2 and 3.
            int place = 0;
            foreach (var entry in parameters.Top)
            {
                var elemData = new NpcChainTopPointsElementData
                {
                    TopEntry = entry,
                    Place = ++place,
                    MaxProgress = cells.Count
                };
                elemData.IsPlayer = elemData.TopEntry.UserId == Logic.Data.self.userId;

                elements.Add(elemData);
            }

            ChangeProperty(() => ThrobberHint, null);
            ChangeProperty(() => ThrobberVisible, false);
            ChangeProperty(() => TopElementsData, elements);
        }

        void OpponentsChanged(string[] opponents)
        {
            if (opponents == null)
            {
                return;
            }
            RefreshTop();
        }

        void RefreshTop()
        {
            NpcChainScore chainScore = Logic.Data.self.npcChainScores[_eventId];
            // The score's id is passed as the bot list for the top request.
            String botList =  chainScore.id;
            Use<IPlayerInfoManager>().RefreshNpcChainTop(_eventId, botList);
        }

        private void Unscribe()
        {
            // There is nothing to detach when the model does not report the current event.
            if(!DataCenter.NpcChainsModel.Queries.HasEvent(_eventId))
            {
                return;
            }
            ChainEvent chainEvent = Logic.Data.self.npcChains[_eventId];
            chainEvent.opponentsChanged -= OpponentsChanged;
        }

        public void SetEventId(string eventId)
        {
            // Detaches from the previous event before the id changes; otherwise the old event
            // would keep calling OpponentsChanged.
            Unscribe();
            _eventId = eventId;
            Logic.Data.self.npcChains[_eventId].opponentsChanged += OpponentsChanged;

            PropertyChanged(() => HelpDescription);

            // The throbber stays on until TopUpdated delivers a list for this event.
            ChangeProperty(() => ThrobberVisible, true);
            if (HasOpponents)
            {
                RefreshTop();
            }
            else
            {
                ChangeProperty(() => ThrobberHint, (string)MatchingThrobberHint.Localize());
                DataCenter.NpcChainsModel.TryUpdateOpponents(_eventId);
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            Unscribe();
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Use<IEventDispatcher>().Subscribe<NpcChainTopUpdated>(this, TopUpdated);
        }
    }
}
