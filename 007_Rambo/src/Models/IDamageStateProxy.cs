/*
 * Read-only damage view: destroyed and damaged flags, health percent and ticking state.
 */
namespace Rambo.Models {
    public interface IDamageStateProxy {
        bool IsDestroyed { get; }
        bool IsDamaged { get; }
        float HealthPercent { get; }

        ITickingStateInfo TickingState { get; }
    }
}
