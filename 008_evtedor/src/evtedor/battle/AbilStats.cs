/*
 * Holds one action's battle stats and works them out from a level definition. The level
 * constructor stores the level and a cast-count map, and gives each object its own empty nextCasts
 * map and a zeroed boost object of the same type. applyBonus reads the boost's fields, so they
 * must be filled in before it is called. It scales damage, duration, cooldown and range by them as
 * percentages and adds count directly. The remaining members let the Haxe runtime read, write and
 * call fields by name hash.
 */
namespace evtedor.battle {
	/// <summary>
	/// Stats of one action in this battle. Skills add their percentages (count: whole casts) to
	/// boost before the battle starts; applyBonus then takes the level's values through them.
	/// castCount and nextCasts are keyed by the action's argument.
	/// </summary>
	public class AbilStats : global::haxe.lang.HxObject {
		/// <summary>
		/// Sets nothing, so ints stay 0 and references stay null, which is what makes the boost
		/// start at zero; such an object has no castCount, nextCasts or boost of its own.
		/// </summary>
		public AbilStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public AbilStats(int level, global::haxe.ds.IntMap castCount) {
			global::evtedor.battle.AbilStats.__hx_ctor_rambo_battle_AbilStats(this, level, castCount);
		}
		
		
		/// <summary>
		/// castCount keeps the caller's map itself rather than a copy, so counts written on either
		/// side are seen by both.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_AbilStats(global::evtedor.battle.AbilStats __hx_this, int level, global::haxe.ds.IntMap castCount) {
			__hx_this.level = level;
			__hx_this.castCount = castCount;
			// Unlike castCount, each stats object gets its own fresh map here.
			__hx_this.nextCasts = new global::haxe.ds.IntMap();
			// The boost holds percentages, except count, which holds whole casts. It starts at
			// zero, so a level without skills keeps its values.
			__hx_this.boost = new global::evtedor.battle.AbilStats(global::haxe.lang.EmptyObject.EMPTY);
		}
		
		
		public int level;
		
		public int damage;
		
		public int duration;
		
		public int cooldown;
		
		public int range;
		
		public int count;
		
		public global::evtedor.battle.AbilStats boost;
		
		public global::haxe.ds.IntMap castCount;
		
		public global::haxe.ds.IntMap nextCasts;
		
		/// <summary>
		/// Takes the level's values through the boost: damage 700 with a boost of 20 gives 840.
		/// A missing level leaves every value at 0.
		/// </summary>
		public virtual void applyBonus(global::evtedor.battle.ActionLevelDef levelDef) {
			// Returns before any field is written, so values from an earlier call stay as they
			// were.
			if (( levelDef == null )) {
				return;
			}
			
			// Each line multiplies before dividing, so integer division truncates only once:
			// cooldown 45 with a boost of -10 gives 45 * 90 / 100 = 40, the 40.5 cut toward zero.
			// A boost of -100 brings a value to 0.
			this.damage = ( ( levelDef.damage * ( 100 + this.boost.damage ) ) / 100 );
			this.duration = ( ( levelDef.duration * ( 100 + this.boost.duration ) ) / 100 );
			this.cooldown = ( ( levelDef.cooldown * ( 100 + this.boost.cooldown ) ) / 100 );
			this.range = ( ( levelDef.range * ( 100 + this.boost.range ) ) / 100 );
			// count is not scaled: a level count of 2 with a boost of 1 gives 3 casts.
			this.count = ( levelDef.count + this.boost.count );
		}
		
		
		/// <summary>
		/// Numeric setter for the six int fields, chosen by the hash of the field name; the cast
		/// drops any fraction, so 2.9 stores 2, and unknown hashes go to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1919096196:
						this.level = ((int) (@value) );
						return @value;
					case 501518447:
						this.damage = ((int) (@value) );
						return @value;
					case 344854356:
						this.duration = ((int) (@value) );
						return @value;
					case 2040679339:
						this.cooldown = ((int) (@value) );
						return @value;
					case 1679795645:
						this.range = ((int) (@value) );
						return @value;
					case 1248019663:
						this.count = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Ints go through Runtime.toInt, while boost and the two maps are cast directly, so a
		/// value of another type throws InvalidCastException.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1919096196:
						this.level = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 501518447:
						this.damage = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 344854356:
						this.duration = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 2040679339:
						this.cooldown = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1679795645:
						this.range = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1248019663:
						this.count = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 922232611:
						this.boost = ((global::evtedor.battle.AbilStats) (@value));
						return @value;
					case 747880848:
						this.castCount = ((global::haxe.ds.IntMap) (@value));
						return @value;
					case 1751507681:
						this.nextCasts = ((global::haxe.ds.IntMap) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Asking for applyBonus by name gives a Closure bound to this object, not a stored value.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1648943697:
						return new global::haxe.lang.Closure(this, "applyBonus", 1648943697);
					case 1919096196:
						return this.level;
					case 501518447:
						return this.damage;
					case 344854356:
						return this.duration;
					case 2040679339:
						return this.cooldown;
					case 1679795645:
						return this.range;
					case 1248019663:
						return this.count;
					case 922232611:
						return this.boost;
					case 747880848:
						return this.castCount;
					case 1751507681:
						return this.nextCasts;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1919096196:
						return (double) this.level;
					case 501518447:
						return (double) this.damage;
					case 344854356:
						return (double) this.duration;
					case 2040679339:
						return (double) this.cooldown;
					case 1679795645:
						return (double) this.range;
					case 1248019663:
						return (double) this.count;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// applyBonus returns nothing, so a dynamic call to it yields null after running.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1648943697:
						this.applyBonus(((global::evtedor.battle.ActionLevelDef) (dynargs[0])));
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		/// <summary>
		/// Adds this type's field names, then lets the base class add its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("nextCasts");
				baseArr.push("castCount");
				baseArr.push("boost");
				baseArr.push("count");
				baseArr.push("range");
				baseArr.push("cooldown");
				baseArr.push("duration");
				baseArr.push("damage");
				baseArr.push("level");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
