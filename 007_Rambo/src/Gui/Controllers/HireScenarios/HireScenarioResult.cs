/*
 * Outcome of a hire scenario, from failure and success to look-at or a subscription promo.
 */
namespace Rambo.Gui.Controllers.HireScenarios;
public enum HireScenarioResult
{
    Fail,
    Success,
    LookAt,
    SubscriptionPromo
}
