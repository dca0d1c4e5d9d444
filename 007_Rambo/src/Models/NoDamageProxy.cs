/*
 * Damage state that always reports intact, full health (1f) and no ticking state.
 */
namespace Rambo.Models
{
    public class NoDamageProxy : IDamageStateProxy
    {
        public bool IsDestroyed => false;

        public bool IsDamaged => false;

        public float HealthPercent => 1f;

        public ITickingStateInfo TickingState => null;
    }
}
