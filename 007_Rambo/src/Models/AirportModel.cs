using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    /// <summary>
    /// The airport: one contract model per contract slot of the player's airport. When the number
    /// of slots changes, the models are made again and ContractsCountChange tells the new count.
    /// </summary>
    public class AirportModel : MapItemModel<AirportDef, AirportLevelDef>
    {
        private readonly List<ContractModel> _contracts = new List<ContractModel>();

        public event Action<int> ContractsCountChange;

        public AirportModel(MapItem item, AirportDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler,
            ObstaclesController obstaclesController, IDataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
            CreateContracts();
            _sharedLogic.Data.self.airport.contractSlots.ItemChanged += OnContractSlotChanged;
        }

        public ContractModel getContractModel(int slotId)
        {
            return _contracts[slotId];
        }

        /// <summary>
        /// The slots that hold a contract, whatever its state.
        /// </summary>
        public int getModelsWithContractCount()
        {
            return _contracts.Count(contract => contract.State != null && contract.State != ContractStateId.Empty);
        }

        public override void Dispose()
        {
            _sharedLogic.Data.self.airport.contractSlots.ItemChanged -= OnContractSlotChanged;
            DisposeContracts();
            ContractsCountChange = null;
            base.Dispose();
        }

        private void CreateContracts()
        {
            int count = _sharedLogic.Data.self.airport.contractSlots.Count;
            for (int slotId = 0; slotId < count; slotId++)
                _contracts.Add(new ContractModel(_sharedLogic, _tickScheduler, slotId));
        }

        private void DisposeContracts()
        {
            foreach (var contract in _contracts)
                contract.Dispose();
            _contracts.Clear();
        }

        /// <summary>
        /// A slot's own changes reach its contract model; only a slot added or removed changes the
        /// set of models.
        /// </summary>
        private void OnContractSlotChanged(int slotId, ContractSlotData slot)
        {
            if (_contracts.Count == _sharedLogic.Data.self.airport.contractSlots.Count)
                return;

            DisposeContracts();
            CreateContracts();
            if (ContractsCountChange != null)
                ContractsCountChange(_contracts.Count);
        }
    }
}
