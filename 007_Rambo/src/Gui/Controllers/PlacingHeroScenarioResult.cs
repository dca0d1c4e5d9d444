/*
 * Outcome of placing a hero: fail, success or look-at.
 */
namespace Rambo.Gui.Controllers
{
    public enum PlacingHeroScenarioResult
    {
        Fail,
        Success,
        LookAt,
    }
}
