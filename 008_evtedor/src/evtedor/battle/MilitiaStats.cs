/*
 * Carries one militia setting, built with all four values at once and afterwards read or changed
 * directly or by field name. The three ints are reachable through both the float and the boxed
 * accessors. unitId, a string, is reachable only through the boxed ones. Any other name falls
 * through to the base object.
 */
namespace evtedor.battle {
	/// <summary>
	/// When the hero's health falls below healthTreshold percent, unitCount units of unitId at
	/// unitLevel join its squad.
	/// </summary>
	public class MilitiaStats : global::haxe.lang.HxObject {
		/// <summary>
		/// Skips the initialiser, leaving the ints at 0 and unitId null.
		/// </summary>
		public MilitiaStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public MilitiaStats(int healthTreshold, string unitId, int unitLevel, int unitCount) {
			global::evtedor.battle.MilitiaStats.__hx_ctor_rambo_battle_MilitiaStats(this, healthTreshold, unitId, unitLevel, unitCount);
		}
		
		
		/// <summary>
		/// Copies the four arguments as given with no range check, so a negative count or a
		/// threshold above 100 is kept as is.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_MilitiaStats(global::evtedor.battle.MilitiaStats __hx_this, int healthTreshold, string unitId, int unitLevel, int unitCount) {
			__hx_this.healthTreshold = healthTreshold;
			__hx_this.unitId = unitId;
			__hx_this.unitLevel = unitLevel;
			__hx_this.unitCount = unitCount;
		}
		
		
		public int healthTreshold;
		
		public string unitId;
		
		public int unitLevel;
		
		public int unitCount;
		
		/// <summary>
		/// unitId has no case here, so setting it from a number goes to the base. The ints are
		/// truncated toward zero by the cast.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1574529383:
						this.healthTreshold = ((int) (@value) );
						return @value;
					case 1900420192:
						this.unitLevel = ((int) (@value) );
						return @value;
					case 1229343659:
						this.unitCount = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// The only setter that reaches unitId, converting the value with Runtime.toString; the
		/// ints go through Runtime.toInt.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1574529383:
						this.healthTreshold = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1670689663:
						this.unitId = global::haxe.lang.Runtime.toString(@value);
						return @value;
					case 1900420192:
						this.unitLevel = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1229343659:
						this.unitCount = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1574529383:
						return this.healthTreshold;
					case 1670689663:
						return this.unitId;
					case 1900420192:
						return this.unitLevel;
					case 1229343659:
						return this.unitCount;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// Again without unitId, so a float read of it is left to the base.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1574529383:
						return (double) this.healthTreshold;
					case 1900420192:
						return (double) this.unitLevel;
					case 1229343659:
						return (double) this.unitCount;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Lists the four names, last-declared first, ahead of the base's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("unitCount");
				baseArr.push("unitLevel");
				baseArr.push("unitId");
				baseArr.push("healthTreshold");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
