namespace Rambo;

/// <summary>
/// Marks a component that an animator's state machine reports to through StateMachineObserver.
/// </summary>
public interface IAnimatorListener
{
}
