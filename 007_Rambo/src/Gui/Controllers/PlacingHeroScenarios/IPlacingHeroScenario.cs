/*
 * A scenario for placing a hero that exposes a nullable result.
 */
using Elravan.Common;
using Rambo.Scenarios;

namespace Rambo.Gui.Controllers.PlacingHeroScenarios {
    public interface IPlacingHeroScenario : IScenario {
        PlacingHeroScenarioResult? Result { get; }
    }
}
