/*
 * Keeps two integers, chance and percent, and lets the haxe.lang runtime get and set them by
 * hashed name; no logic here reads them. The EmptyObject constructor leaves both at 0, and the
 * two-argument constructor assigns them through the static initializer below.
 */
using haxe.lang;
namespace evtedor.battle{
	public class ReflectDamageStats : HxObject {
		public ReflectDamageStats(global::haxe.lang.EmptyObject empty){
		}
		
		
		public ReflectDamageStats(int chance, int percent){
			global::evtedor.battle.ReflectDamageStats.__hx_ctor_rambo_battle_ReflectDamageStats(this, chance, percent);
		}
		
		
		/// <summary>
		/// Assigns both values without checks, so out-of-range percentages are stored unchanged.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_ReflectDamageStats(global::evtedor.battle.ReflectDamageStats __hx_this, int chance, int percent){
			unchecked {
				__hx_this.chance = chance;
				__hx_this.percent = percent;
			}
			
		}
		
		
		public int chance;
		
		public int percent;
		
		/// <summary>
		/// Numeric setter: casting to int drops the fraction toward zero, e.g. -4.6 is stored as
		/// -4, while the method returns the original double.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties){
			unchecked {
				switch (hash){
					case 2027596485:
					{
						this.percent = ((int) (@value) );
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
		/// Handles boxed values through Runtime.toInt; hashes it does not know are delegated to
		/// HxObject.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties){
			unchecked {
				switch (hash){
					case 2027596485:
					{
						this.percent = global::haxe.lang.Runtime.toInt(@value);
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
					case 2027596485:
					{
						return this.percent;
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
		/// Numeric getter that widens the stored int to double.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties){
			unchecked {
				switch (hash){
					case 2027596485:
					{
						return ((double) (this.percent) );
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
		/// Lists percent and chance, then the base class appends its own names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("percent");
			baseArr.push("chance");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
