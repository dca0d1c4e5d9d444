/*
 * Clamps a boosted stat into a range: applyBoost first lets UnitStatBoost compute its value, then
 * caps it at max and, when min is set, raises it to at least min. min is kept as an object so it
 * can be null, while max is a plain int that always applies. Dynamic access reaches max through
 * both the numeric and the object accessors, but min only through the object ones.
 */
namespace evtedor.battle {
	/// <summary>
	/// A UnitStatBoost whose result is kept between min and max. A null min leaves no lower
	/// bound.
	/// </summary>
	public class CappedUnitStatBoost : global::evtedor.battle.UnitStatBoost {
		public CappedUnitStatBoost(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public CappedUnitStatBoost(object min, int max) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.CappedUnitStatBoost.__hx_ctor_rambo_battle_CappedUnitStatBoost(this, min, max);
		}
		
		
		protected static void __hx_ctor_rambo_battle_CappedUnitStatBoost(global::evtedor.battle.CappedUnitStatBoost __hx_this, object min, int max) {
			// The parent's setup runs before min and max are stored, so anything it initialises is
			// in place first.
			global::evtedor.battle.UnitStatBoost.__hx_ctor_rambo_battle_UnitStatBoost(__hx_this);
			__hx_this.min = min;
			__hx_this.max = max;
		}
		
		
		/// <summary>
		/// Either null or a value that Runtime.toInt can read; it is converted on every call.
		/// </summary>
		public object min;
		
		public int max;
		
		public override int applyBoost(int baseValue) {
			// The parent's boosted value is clamped afterwards, never the raw baseValue.
			int @value = base.applyBoost(baseValue);
			if (( @value > this.max )) {
				@value = this.max;
			}
			
			// The min check runs after the max cap, so min wins when the two cross. With min 130
			// and max 120, a boosted 150 becomes 120 and then 130. With min null, 150 ends at 120,
			// and a low value such as 5 stays 5.
			if (( ( this.min != null ) && ( @value < global::haxe.lang.Runtime.toInt(this.min) ) )) {
				@value = global::haxe.lang.Runtime.toInt(this.min);
			}
			
			return @value;
		}
		
		
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 5442212:
						// Only max has a numeric setter. A numeric write to min reaches the base
						// class, so min changes only through the object setter.
						this.max = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 5443986:
						// min is stored as given, null included, which removes the lower bound.
						this.min = @value;
						return @value;
					case 5442212:
						this.max = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1648992981:
						return new global::haxe.lang.Closure(this, "applyBoost", 1648992981);
					case 5443986:
						return this.min;
					case 5442212:
						return this.max;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 5442212:
						// min has no numeric getter here, because it is held as an object.
						return (double) this.max;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1648992981:
						// The argument goes through Runtime.toInt before the clamp, and the int
						// result is boxed as the return value.
						return this.applyBoost(global::haxe.lang.Runtime.toInt(dynargs[0]));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				// max and min are listed before the base class adds its own fields.
				baseArr.push("max");
				baseArr.push("min");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
