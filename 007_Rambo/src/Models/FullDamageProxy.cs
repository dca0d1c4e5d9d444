
/*
 * Reads a map item's damage state as health, where startPercent 10000 is full health: 2500 gives
 * HealthPercent 0.25, and 0 or less counts as destroyed. Without a damage state the item reads as
 * undamaged at full health.
 */
namespace Rambo.Models
{
    public class FullDamageProxy : IDamageStateProxy
    {
        private readonly IMapItemModel _model;

        public FullDamageProxy(IMapItemModel model)
        {
            _model = model;
        }

        public bool IsDestroyed => _model.DamageState != null ? _model.DamageState.startPercent <= 0 : false;
        public bool IsDamaged => _model.DamageState != null ? (_model.DamageState.startPercent > 0 &&
                                                               _model.DamageState.startPercent < 10000) : false;

        public float HealthPercent =>
            _model.DamageState != null ? (float) _model.DamageState.startPercent / 10000 : 1f;

        public ITickingStateInfo TickingState => _model.DamageStateInfo;
    }
}
