/*
 * Scenario step conditions: view created, closed or disposed, custom, or next frame.
 */
namespace Rambo.Scenarios.ScenarioSteps {
    
    public enum StepCondition {
        ViewCreated,
        ViewClosed,
        ViewDisposed,
        Custom,
        NextFrame
    }
}
