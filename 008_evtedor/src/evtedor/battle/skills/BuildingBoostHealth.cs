/*
 * Adds power to the health entry of a MapObjectStatsBoost, and that is all it changes. The
 * reflection overrides route the mod hash to this method, and pass every other hash on to
 * BuildingBoost.
 */
namespace evtedor.battle.skills {
	/// <summary>
	/// Raises the health of the buildings it reaches by power percent.
	/// </summary>
	public class BuildingBoostHealth : global::evtedor.battle.skills.BuildingBoost {
		public BuildingBoostHealth(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public BuildingBoostHealth() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.BuildingBoostHealth.__hx_ctor_rambo_battle_skills_BuildingBoostHealth(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_skills_BuildingBoostHealth(global::evtedor.battle.skills.BuildingBoostHealth __hx_this) {
			global::evtedor.battle.skills.BuildingBoost.__hx_ctor_rambo_battle_skills_BuildingBoost(__hx_this);
		}
		
		
		public override void mod(global::evtedor.battle.MapObjectStatsBoost boost, int power) {
			// The change is additive: two skills with power 20 each raise the entry by 40.
			boost.health += power;
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 5445314:
						// Bound to this instance, so a dynamic call runs this override.
						return new global::haxe.lang.Closure(this, "mod", 5445314);
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 5445314:
						// Args are the boost, then the power after Runtime.toInt.
						this.mod(((global::evtedor.battle.MapObjectStatsBoost) (dynargs[0])), global::haxe.lang.Runtime.toInt(dynargs[1]));
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				// mod is void, so the dynamic call returns null.
				return null;
			}
		}
	}
}
