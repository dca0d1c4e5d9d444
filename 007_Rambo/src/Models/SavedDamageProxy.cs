
/*
 * Damage state built from a stored health fraction: at or below 0 is destroyed, between 0 and 1 is
 * damaged, with no ticking state.
 */
namespace Rambo.Models
{
	public class SavedDamageProxy : IDamageStateProxy 
	{
		readonly float _healthPercent;
		
		public SavedDamageProxy(float healthPercent)
		{
			_healthPercent = healthPercent;
		}
		
		public bool IsDestroyed => _healthPercent <= 0;
		public bool IsDamaged => _healthPercent > 0 && _healthPercent < 1;
		public float HealthPercent => _healthPercent;
		public ITickingStateInfo TickingState => null;
	}
}
