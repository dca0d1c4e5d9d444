/*
 * Groups the stats of a squad's unit, its hero and the units they spawn, together with the list of
 * effects applied on landing, and offers them to dynamic field access. All four fields are
 * references. There is therefore no double-valued accessor, and double reads or writes go to the
 * base class.
 */
namespace evtedor.battle {
	/// <summary>
	/// Battle stats of one attacking squad, filled before the squad is built: its units, its hero,
	/// the units they spawn, and the effects each unit gets when it lands.
	/// </summary>
	public class SquadStats : global::haxe.lang.HxObject {
		public SquadStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SquadStats() {
			global::evtedor.battle.SquadStats.__hx_ctor_rambo_battle_SquadStats(this);
		}
		
		
		/// <summary>
		/// Only this constructor creates the effect list. An instance made through the EmptyObject
		/// constructor has onDropAppliedEffects null until it is set.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_SquadStats(global::evtedor.battle.SquadStats __hx_this) {
			__hx_this.onDropAppliedEffects = new global::haxe.root.Array(new object[]{});
		}
		
		
		public global::evtedor.battle.UnitStats unit;
		
		public global::evtedor.battle.UnitStats hero;
		
		public global::haxe.ds.StringMap spawnedUnits;
		
		public global::haxe.root.Array onDropAppliedEffects;
		
		/// <summary>
		/// Storing null in unit, hero, spawnedUnits or onDropAppliedEffects is accepted as is,
		/// while a value of the wrong type throws InvalidCastException.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1302973060:
						this.unit = ((global::evtedor.battle.UnitStats) (@value));
						return @value;
					case 1158363130:
						this.hero = ((global::evtedor.battle.UnitStats) (@value));
						return @value;
					case 103167925:
						this.spawnedUnits = ((global::haxe.ds.StringMap) (@value));
						return @value;
					case 1329743507:
						this.onDropAppliedEffects = ((global::haxe.root.Array) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1302973060:
						return this.unit;
					case 1158363130:
						return this.hero;
					case 103167925:
						return this.spawnedUnits;
					case 1329743507:
						return this.onDropAppliedEffects;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// onDropAppliedEffects comes first, then spawnedUnits, hero and unit, then the base's
		/// names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("onDropAppliedEffects");
				baseArr.push("spawnedUnits");
				baseArr.push("hero");
				baseArr.push("unit");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
