/*
 * Enumerator for building effects applied to the whole map. Given a per-object callback, it calls
 * it on every entry of the battle state's objects array in index order, using the array's full
 * length, and returns null. The callbacks do their own type filtering.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle {
public class HeroAbilitiesApplyer_applyAbilityEffectBuildingGlobal_115__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// Cached instance that applyAbilityEffectBuildingGlobal reuses.
		/// </summary>
		public static global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuildingGlobal_115__Fun __hx_current;
		
		public HeroAbilitiesApplyer_applyAbilityEffectBuildingGlobal_115__Fun() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			global::haxe.lang.Function fn = ((global::haxe.lang.Function) (__fn_dyn1) );
			global::evtedor.battle.ObjectCollection _g = global::evtedor.battle.State.instance.objects;
			int _g1 = ((global::System.Array) (_g.objects) ).Length;
			global::evtedor.battle.entities.MapObject[] _g2 = _g.objects;
			int _g3 = 0;
			while ((_g3 < _g1)) {
				fn.__hx_invoke1_o(((double) (((int) (0) )) ), _g2[_g3++]);
			}
			return null;
		}
		
	}
}
