/*
 * A step that matches affect conditions and holds a view set for each condition.
 */
namespace Rambo.Scenarios.ScenarioSteps {
    public interface IScenarioStep {
        bool IsStepAffected(StepAffectCondition condition);
        IView View { get; }
        void SetViewForCondition(StepAffectCondition condition, IView view);
    }
}
