/*
 * Holds a resurrection's two heal percentages and its range, and makes them available both by
 * direct reads and through the Haxe runtime's dynamic field access. The three-argument constructor
 * stores its arguments exactly as given, with no range check. The EmptyObject constructor leaves
 * all three fields at zero. The reflection overrides dispatch on hash, not on the field string:
 * each reads or writes the matching field and passes any unknown hash to the base class.
 */
namespace evtedor.battle {
	/// <summary>
	/// One resurrection of a hero: the share of its own health it comes back with, the share
	/// it heals the others within range, in percent.
	/// </summary>
	public class ResurrectionStats : global::haxe.lang.HxObject {
		public ResurrectionStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// Nothing here clamps the percentages, so values above 100 or below 0 are kept as passed.
		/// </summary>
		public ResurrectionStats(int selfHealPercent, int otherHealPercent, int range) {
			global::evtedor.battle.ResurrectionStats.__hx_ctor_rambo_battle_ResurrectionStats(this, selfHealPercent, otherHealPercent, range);
		}
		
		
		protected static void __hx_ctor_rambo_battle_ResurrectionStats(global::evtedor.battle.ResurrectionStats __hx_this, int selfHealPercent, int otherHealPercent, int range) {
			__hx_this.selfHealPercent = selfHealPercent;
			__hx_this.otherHealPercent = otherHealPercent;
			__hx_this.range = range;
		}
		
		
		public int selfHealPercent;
		
		public int otherHealPercent;
		
		public int range;
		
		/// <summary>
		/// A write from a double truncates toward zero: 12.9 stores 12 and -0.5 stores 0. The
		/// method still returns the untruncated value it was given.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1270971985:
						this.selfHealPercent = ((int) (@value) );
						return @value;
					case 861708685:
						this.otherHealPercent = ((int) (@value) );
						return @value;
					case 1679795645:
						this.range = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1270971985:
						this.selfHealPercent = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 861708685:
						this.otherHealPercent = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1679795645:
						this.range = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1270971985:
						return this.selfHealPercent;
					case 861708685:
						return this.otherHealPercent;
					case 1679795645:
						return this.range;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1270971985:
						return (double) this.selfHealPercent;
					case 861708685:
						return (double) this.otherHealPercent;
					case 1679795645:
						return (double) this.range;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Names are pushed last-declared first, before the base adds its own, so the list starts
		/// with range, otherHealPercent, selfHealPercent.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("range");
				baseArr.push("otherHealPercent");
				baseArr.push("selfHealPercent");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
