/*
 * Contract for a battle effect that is set up for damage from an untyped haxe Array of arguments.
 */
#region

using haxe.root;

#endregion

namespace Rambo.Battle.Fx {
#region

#endregion

    interface IDamageBattleEffect {
        void InitDamageEffect(Array args);
    }
}
