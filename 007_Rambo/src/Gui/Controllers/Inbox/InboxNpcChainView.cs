/*
 * Presents an inbox message that points to an NPC chain event, counting down to the event's start
 * and end and letting the player open the chain selection screen. The message's typeValueId is
 * taken as the chain id, and the chain is looked up in the player's npcChains. A missing chain
 * after the start time marks the message finished. Times and the fallback level requirement come
 * from NpcChainsModel, while availability compares the player's level, derived from experience,
 * against that requirement.
 */
using System;
using lanvetor.rambo.gameData;
using UnityEngine;
using Rambo;
using Rambo.Models;
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Inbox
{
    [Resource("Gui/InboxWindow/InboxNpcChainView")]
    class InboxNpcChainView : InboxTimebasedView<InboxNpcChainViewModel>
    {

        /// <summary>
        /// Closes the inbox before opening the chain screen so the two windows are not shown at
        /// once; the chain id is read first, as the close disposes this body's view model.
        /// </summary>
        protected override void OnBtnClick()
        {
            var chainId = ViewModel.ChainId;
            GuiManager.Close<InboxWindow>();
            GuiManager.ShowScreen<Controllers.NpcChain.NpcChainSelectScreen>().Init(chainId);
        }
    }

    class InboxNpcChainViewModel : ButtonSlot.InboxTimebasedViewModel
    {
        public InboxNpcChainViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private ChainEvent Chain { get; set; }
        public string ChainId { get; private set; }
        
        public override InboxTopViewModel TopViewModel
        {
            get { return CreateTopViewModel();}
        }

        protected override void OnMessageSet()
        {
            base.OnMessageSet();

            // Re-resolves the chain on each message set, so ChainId and Chain follow the latest
            // message.
            Init(Message.typeValueId);
        }

        private void Init(string chainId)
        {
            ChainId = chainId;
            // Chain stays null when the player has no chain table or no entry for this id.
            Chain = Logic.Data.self.npcChains != null && Logic.Data.self.npcChains.ContainsKey(chainId) ? Logic.Data.self.npcChains[chainId] : null;
        }

        private Int32 MinPlayerLevel
        {
            // Uses the chain's own requirement when the chain is present, otherwise the model's
            // minimum level for the id.
            get { return Chain == null ? Use<IDataCenter>().NpcChainsModel.GetMinLevel(ChainId) : Chain.minPlayerLevel;}
        }

        public override long StartTime
        {
            get
            {
                return Convert.ToInt64(DataCenter.NpcChainsModel.GetEventStartTime(ChainId));
            }
        }

        public override long EndTime
        {
            get
            {
                return Convert.ToInt64(DataCenter.NpcChainsModel.GetFinishTime(ChainId));
            }
        }

        public override bool IsFinished
        {
            // A missing chain before the start time still counts as not finished; only after the
            // start does its absence mean finished.
            get { return Started && Chain == null; }
        }

        public override string UnavailableDescr
        {
            get
            {
                return IsFinished
                    ? "inbox_event_finished".Localize()
                    : "npc_chain_level_not_enough".Localize(MinPlayerLevel + 1);
            }
        }

        public override bool Available
        {
            get
            {
                // A player with no experience value is treated as having 0 experience when the
                // level is derived.
                return !IsFinished && Logic.Queries.GetLevel(Logic.Data.self.player.exp ?? 0) >= MinPlayerLevel;
            }
        }
        
        private T GetFromEvent<T>(Func<EventModel, T> selector)
        {
            return Chain != null ? selector(DataCenter.EventsModel[Chain.eventId]) : default(T);
        }
        
        private InboxTopViewModel CreateTopViewModel()
        {
            var topModel = CreateChildViewModel<InboxTopViewModel>();
            topModel.Init(Message, StartTime, EndTime);
            return topModel;
        }
    }
}
