/*
 * Stores two integers, chance and multiplier, and exposes them to the haxe.lang runtime's
 * name-based field access; nothing here applies them. The EmptyObject constructor leaves both at
 * 0, while the two-argument constructor assigns them through a static initializer.
 */
using haxe.lang;
namespace evtedor.battle{
	public class CritStats : HxObject {
		public CritStats(global::haxe.lang.EmptyObject empty){
		}
		
		
		public CritStats(int chance, int multiplier){
			global::evtedor.battle.CritStats.__hx_ctor_rambo_battle_CritStats(this, chance, multiplier);
		}
		
		
		/// <summary>
		/// Copies both arguments without validation; a zero multiplier is stored as is.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_CritStats(global::evtedor.battle.CritStats __hx_this, int chance, int multiplier){
			unchecked {
				__hx_this.chance = chance;
				__hx_this.multiplier = multiplier;
			}
			
		}
		
		
		public int chance;
		
		public int multiplier;
		
		/// <summary>
		/// Truncates the double toward zero when storing but returns the input unchanged, e.g. 2.5
		/// is stored as 2 and 2.5 is returned; any other hash goes to HxObject.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties){
			unchecked {
				switch (hash){
					case 18409345:
					{
						this.multiplier = ((int) (@value) );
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
		/// Setter for boxed values; Runtime.toInt performs the conversion, and the switch covers
		/// the same two hashes as the numeric setter.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties){
			unchecked {
				switch (hash){
					case 18409345:
					{
						this.multiplier = global::haxe.lang.Runtime.toInt(@value);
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
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			unchecked {
				switch (hash){
					case 18409345:
					{
						return this.multiplier;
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
		/// Widens the stored int to double for numeric readers.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties){
			unchecked {
				switch (hash){
					case 18409345:
					{
						return ((double) (this.multiplier) );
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
		/// Pushes multiplier then chance before HxObject appends its own names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("multiplier");
			baseArr.push("chance");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
