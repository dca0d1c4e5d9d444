/*
 * Wraps an npc-chain global map cell and relays the data center's NpcChainChanged as a
 * parameterless event. The constructor subscribes and Dispose unsubscribes, so disposing the item
 * releases the model's hold on it.
 */
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using System;
using Elravan.Common;

namespace Rambo.GlobalMap
{
	public class NpcChainMapItem : GlobalMapItem
	{
		public event Action NpcChainChanged;

		public NpcChainMapItem(NpcChainMapCell cell, ISharedLogic logic, IDataCenter dataCenter, ITickScheduler tickScheduler) : base(cell, logic, dataCenter, tickScheduler)
		{
			_dataCenter.NpcChainsModel.NpcChainChanged += OnNpcChainChanged;
		}

        public override void Dispose()
        {
            _dataCenter.NpcChainsModel.NpcChainChanged -= OnNpcChainChanged;
        }

        public override bool IsEnabled()
        {
            return true;
        }

        public bool IsVisible()
        {
            // A null list and an empty list both hide the item.
            return _logic.Data.self.npcChains != null && _logic.Data.self.npcChains.Count > 0;
        }

        /// <summary>
        /// Both arguments are dropped, so listeners only learn that some chain changed.
        /// </summary>
        public void OnNpcChainChanged(string arg1, NpcChainSquadModel arg2)
        {
            NpcChainChanged?.Invoke();
        }
	}
}
