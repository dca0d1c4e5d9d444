/*
 * A range-bounded defense that computes damage per second, with optional skill modifiers.
 */
using evtedor.battle;

namespace Rambo.Models {
    public interface IDefenseModel : IRangeBoundedModel {
        float CalculateDPS(MapObjectStatsBoost skillModifiers = null);
    }
}
