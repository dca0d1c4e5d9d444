/*
 * Gives the NPC-chain scenario its flags for one hero, scoped to the chain event id set through
 * SetNpcChainEventId. That id should be set before any flag is read, since the same-chain and
 * squad-change checks compare against it.
 */
using Rambo.Models;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.PlacingHeroScenarios
{
    public class NpcChainPlacingHeroScenarioViewModel : PlacingHeroScenarioViewModelBase
    {
        private string _npcChainEventId;
        public NpcChainPlacingHeroScenarioViewModel(IViewModelFactory factory) : base(factory)
        {
            
        }

        /// <summary>
        /// A free hero, or one already in this same chain, can be assigned without any dialog.
        /// </summary>
        public bool CanAssign => IsHeroFree || IsHeroInSameChain;

        public bool IsHeroInSameChain
        {
            get
            {
                // A hero not currently in an NPC chain is never in the same chain, so the status
                // query runs only for chain heroes.
                if (CurrentHeroActionData.Type != HeroActionType.NpcChain)
                    return false;
                var chainHeroStatus = Logic.Queries.NpcChain.GetHeroStatus(HeroId);

                // Compares the chain definition id from the hero's chain status with the stored
                // event id.
                return chainHeroStatus.chainDefId == _npcChainEventId;
            }
        }

        public bool CanChangeChainSquads => DataCenter.NpcChainsModel.CanChangeSquads(_npcChainEventId);

        public void SetNpcChainEventId(string npcChainEventId) => _npcChainEventId = npcChainEventId;
    }
}
