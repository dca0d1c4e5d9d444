/*
 * Switches between the hire-and-start block and the refill block for the last opened chain event.
 * Init hands logic and data to both blocks and then calls UpdateState, which can be called again
 * whenever the event state changes.
 */
using Rambo.Gui;
using UnityEngine;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class NpcChainButtonsController : GuiController
    {
        [SerializeField] private NpcChainRefillBlock _refill;
        [SerializeField] private NpcChainHireAndStartBlock _hireAndStart;

        public NpcChainHireAndStartBlock GetHireAndStartBlock()
        {
            return _hireAndStart;
        }

        public void Init()
        {
            _refill.Init(_logic, _dataCenter);
            _hireAndStart.Init(_logic, _dataCenter);

            UpdateState();
        }

        public void UpdateState()
        {
            // Resulting states: not started and cells left shows the start block; started and
            // cells left shows the refill block; once all cells are completed, neither block is
            // shown.
            var isStarted = _logic.Queries.NpcChain.IsEventStarted(_dataCenter.NpcChainsModel.LastOpenedNpcChainEventId);
            var allCellsCompleted = _logic.Queries.NpcChain.AllCellsCompleted(_dataCenter.NpcChainsModel.LastOpenedNpcChainEventId);
            var showStartBlock = !isStarted && !allCellsCompleted;
            var showRefillBlock = isStarted && !allCellsCompleted;
            
            _hireAndStart.gameObject.SetActive(showStartBlock);
            _refill.gameObject.SetActive(showRefillBlock);
        }

        /// <summary>
        /// Both child blocks are disposed together with the controller.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            _hireAndStart.Dispose();
            _refill.Dispose();
        }
    }
}
