/*
 * Holds five integers (chance, duration, attackSpeedAdd, damageAdd and maxStack) and lets the
 * haxe.lang runtime read and write them by name; nothing here interprets the values. The public
 * constructor forwards to a static initializer that assigns all five, while the EmptyObject
 * constructor skips that step. The reflective overrides switch on the hash argument, handle only
 * these five fields and pass every other hash to HxObject.
 */
using haxe.lang;
namespace evtedor.battle{
	public class BerserkStats : HxObject {
		/// <summary>
		/// Bypasses the initializer, so all five fields stay 0 until something assigns them.
		/// </summary>
		public BerserkStats(global::haxe.lang.EmptyObject empty){
		}
		
		
		public BerserkStats(int chance, int duration, int attackSpeedAdd, int damageAdd, int maxStack){
			global::evtedor.battle.BerserkStats.__hx_ctor_rambo_battle_BerserkStats(this, chance, duration, attackSpeedAdd, damageAdd, maxStack);
		}
		
		
		/// <summary>
		/// Assigns each argument to the field of the same name with no range checks, so zero or
		/// negative values are stored as given.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_BerserkStats(global::evtedor.battle.BerserkStats __hx_this, int chance, int duration, int attackSpeedAdd, int damageAdd, int maxStack){
			unchecked {
				__hx_this.chance = chance;
				__hx_this.duration = duration;
				__hx_this.attackSpeedAdd = attackSpeedAdd;
				__hx_this.damageAdd = damageAdd;
				__hx_this.maxStack = maxStack;
			}
			
		}
		
		
		public int chance;
		
		public int duration;
		
		public int attackSpeedAdd;
		
		public int damageAdd;
		
		public int maxStack;
		
		/// <summary>
		/// Setter for numeric values: the double is truncated toward zero before it is stored, yet
		/// the untruncated input is returned, so setting maxStack to 3.9 stores 3 and returns 3.9.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties){
			unchecked {
				switch (hash){
					case 774420996:
					{
						this.maxStack = ((int) (@value) );
						return @value;
					}

					
					case 551930098:
					{
						this.damageAdd = ((int) (@value) );
						return @value;
					}

					
					case 237699266:
					{
						this.attackSpeedAdd = ((int) (@value) );
						return @value;
					}

					
					case 344854356:
					{
						this.duration = ((int) (@value) );
						return @value;
					}

					
					case 930254324:
					{
						this.chance = ((int) (@value) );
						return @value;
					}

					
					default:
					{
						return base.__hx_setField_f(field, hash, @value, handleProperties);
					}

				}

			}
		}
		
		
		/// <summary>
		/// Counterpart for boxed values: Runtime.toInt converts the value, and the original object
		/// is returned rather than the stored int.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties){
			unchecked {
				switch (hash){
					case 774420996:
					{
						this.maxStack = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 551930098:
					{
						this.damageAdd = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 237699266:
					{
						this.attackSpeedAdd = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 344854356:
					{
						this.duration = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 930254324:
					{
						this.chance = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					default:
					{
						return base.__hx_setField(field, hash, @value, handleProperties);
					}

				}

			}
		}
		
		
		/// <summary>
		/// Returns the int boxed as an object; unknown hashes fall through to HxObject with the
		/// throwErrors and isCheck flags unchanged.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			unchecked {
				switch (hash){
					case 774420996:
					{
						return this.maxStack;
					}

					
					case 551930098:
					{
						return this.damageAdd;
					}

					
					case 237699266:
					{
						return this.attackSpeedAdd;
					}

					
					case 344854356:
					{
						return this.duration;
					}

					
					case 930254324:
					{
						return this.chance;
					}

					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}

				}

			}
		}
		
		
		/// <summary>
		/// Same lookup as __hx_getField but widened to double, so numeric readers get a double
		/// without unboxing.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties){
			unchecked {
				switch (hash){
					case 774420996:
					{
						return ((double) (this.maxStack) );
					}

					
					case 551930098:
					{
						return ((double) (this.damageAdd) );
					}

					
					case 237699266:
					{
						return ((double) (this.attackSpeedAdd) );
					}

					
					case 344854356:
					{
						return ((double) (this.duration) );
					}

					
					case 930254324:
					{
						return ((double) (this.chance) );
					}

					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}

				}

			}
		}
		
		
		/// <summary>
		/// Appends this class's field names first, so the base class's names end up after these
		/// five in the shared array.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("maxStack");
			baseArr.push("damageAdd");
			baseArr.push("attackSpeedAdd");
			baseArr.push("duration");
			baseArr.push("chance");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
