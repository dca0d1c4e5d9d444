/*
 * Holds the troop buffer a hire works on and turns it into placement view models. Subclasses store
 * the buffer with SetTroopBuffer and build a def-specific placement view model for each hero id.
 */
using Elravan.Common;
using Rambo.Gui.Controllers.PlacingHeroScenarios;
using Rambo.Models;
using System.Collections.Generic;

namespace Rambo.Gui.Controllers.HireScenarios
{
    public abstract class HireScenarioViewModel : ViewModelBase
    {
        protected HireScenarioViewModel(IViewModelFactory factory) : base(factory)
        {
        }
        
        /// <remarks>
        /// Creates def-dependent view model.
        /// </remarks>
        protected abstract PlacingHeroScenarioViewModelBase CreatePlacingHeroScenarioViewModel(int heroId);

        protected TroopBuffer TroopBuffer { get; private set; }
        protected void SetTroopBuffer(TroopBuffer troopBuffer)
        {
            TroopBuffer = troopBuffer;
        }

        public IEnumerable<PlacingHeroScenarioViewModelBase> GetPlacingHeroScenarioViewModels()
        {
            // Enumerated lazily, and squads without a hero are skipped. The buffer has to be set
            // before iterating, or the foreach meets a null.
            foreach(var buffer in TroopBuffer)
            {
                var heroId = buffer.HeroId;
                if (heroId.HasValue)
                {
                    yield return CreatePlacingHeroScenarioViewModel(heroId.Value);
                }
            }
        }
    }
}
