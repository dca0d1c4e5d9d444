/*
 * Gives the NPC chain hire scenario its data and commands for one chain event. Init stores the
 * event id and fetches that event's troop buffer. Every later check, cost and command uses both,
 * so Init must come first. The availability properties are recomputed on each read. Hire starts
 * the model's hire command and sets IsHireFinished when its callback returns, which the scenario
 * polls each frame. The class also builds the per-hero placement view models and unlocks the chain
 * event.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Controllers.PlacingHeroScenarios;
using Rambo.Gui.Controllers.TroopsTemplates;
using Rambo.Models;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.HireScenarios
{
    public class NpcChainHireScenarioViewModel : HireScenarioViewModel
    {
        private string _chainEventId;
        
        public LocalizedString NotStaffedAlertText { get { return "npcchain_squads_change_not_ready_hint".Localize(); } }

        public LocalizedString HeroesAreUnavailableAlertText { get { return "killers_are_unavailable".Localize(); } }

        public LocalizedString UnitsAreUnavailableAlertText { get { return "units_are_unavailable".Localize(); } }
        
        public bool CanChangeSquads
        {
            get
            {
                return DataCenter.NpcChainsModel.CanChangeSquads(_chainEventId);
            }
        }

        public bool AreAllSquadsStaffed
        {
            get
            {
                return CheckAreAllSquadsStaffed(TroopBuffer);
            }
        }

        public bool AreHeroesAvailable { get { return CheckAreHeroesAvailable(); } }
        public bool AreUnitsAvailable { get { return CheckAreUnitsAvailable(); } }
        
        /// <summary>
        /// The cost is asked of the chain model with the current buffer on every read, so each read
        /// reflects the buffer at that moment.
        /// </summary>
        public PlayerResources HireCost
        {
            get
            {
                return DataCenter.NpcChainsModel.GetHireCost(_chainEventId, TroopBuffer);
            }
        }

        public Func<PlayerResources, PlayerResources> GetResourcesCostFunc
        {
            get
            {
                return this.Use<IDataCenter>().PlayerModel.GetResourcesCost;
            }
        }

        public PlayerResources PlayerResources
        {
            get
            {
                return this.Use<IDataCenter>().PlayerModel.Resources;
            }
        }

        public bool IsHireFinished
        {
            get;
            private set;
        }

        public bool IsEventLocked
        {
            get
            {
                return Logic.Queries.NpcChain.IsEventLocked(_chainEventId);
            }
        }
        
        public NpcChainHireScenarioViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public void Init(string chainEventId)
        {
            _chainEventId = chainEventId;

            var troopBuffer = this.Use<ITroopBufferProvider>().GetNpcChainBuffer(_chainEventId);
            SetTroopBuffer(troopBuffer);
        }
        
        private bool CheckAreAllSquadsStaffed(TroopBuffer troopBuffer)
        {
            return DataCenter.NpcChainsModel.IsTroopStaffed(troopBuffer);
        }

        private bool CheckAreHeroesAvailable()
        {
            // One checker serves all squads. It is given the chain id once and then each squad's
            // hero id, which may be null for squads without a hero.
            var heroRestrictionChecker = new NpcChainRestrictionChecker();
            ShareContainer(heroRestrictionChecker);
            heroRestrictionChecker.SetNpcChainId(_chainEventId);

            foreach (var squadBuffer in TroopBuffer)
            {
                heroRestrictionChecker.SetHeroId(squadBuffer.HeroId);
                // Returns false at the first unavailable hero; an empty buffer yields true.
                if (!heroRestrictionChecker.IsAvailable)
                {
                    return false;
                }
            }

            return true;
        }

        private bool CheckAreUnitsAvailable()
        {
            var unitsAvailabilityChecker = new NpcChainUnitsAvailabilityChecker(_chainEventId);
            ShareContainer(unitsAvailabilityChecker);

            foreach (var squadBuffer in TroopBuffer)
            {
                // Unit availability is checked per squad unit def id against the same chain, and
                // the first miss returns false.
                if (!unitsAvailabilityChecker.AreUnitsAvailable(squadBuffer.UnitDefId))
                {
                    return false;
                }
            }

            return true;
        }


        protected override PlacingHeroScenarioViewModelBase CreatePlacingHeroScenarioViewModel(int heroId)
        {
            var viewModel = CreateChildViewModel<NpcChainPlacingHeroScenarioViewModel>();
            // The hero's current action is read from the heroes model and passed in with the id
            // before the chain event id is set.
            viewModel.Init(heroId, DataCenter.HeroesModel.GetHeroAction(heroId));
            viewModel.SetNpcChainEventId(_chainEventId);
            return viewModel;
        }

        public void Hire(bool spendReal)
        {
            // Cleared before the command is sent so that the scenario's wait loop does not see the
            // finish of an earlier hire.
            IsHireFinished = false;
            DataCenter.NpcChainsModel.HireTroop(_chainEventId, TroopBuffer, spendReal, OnHireCommandFinished);
        }

        public void UnlockChain()
        {
            DataCenter.NpcChainsModel.UnlockChain(_chainEventId, null);
        }

        private void OnHireCommandFinished()
        {
            IsHireFinished = true;
        }
    }
}
