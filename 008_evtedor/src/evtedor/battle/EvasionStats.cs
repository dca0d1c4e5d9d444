/*
 * Stores two integers, chance and percent, with read and write access by hashed field name for the
 * haxe.lang runtime; the values are kept here, not used. Its fields and dispatch code match
 * ReflectDamageStats one for one, including the hash values, but the two are separate types.
 */
using haxe.lang;
namespace evtedor.battle{
	public class EvasionStats : HxObject {
		/// <summary>
		/// Leaves chance and percent at 0 without running the initializer.
		/// </summary>
		public EvasionStats(global::haxe.lang.EmptyObject empty){
		}
		
		
		public EvasionStats(int chance, int percent){
			global::evtedor.battle.EvasionStats.__hx_ctor_rambo_battle_EvasionStats(this, chance, percent);
		}
		
		
		protected static void __hx_ctor_rambo_battle_EvasionStats(global::evtedor.battle.EvasionStats __hx_this, int chance, int percent){
			unchecked {
				__hx_this.chance = chance;
				__hx_this.percent = percent;
			}
			
		}
		
		
		public int chance;
		
		public int percent;
		
		/// <summary>
		/// Stores the truncated int but returns the original double, so 12.8 becomes 12 in percent
		/// while the caller gets 12.8 back.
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
		/// Setter for boxed values; Runtime.toInt does the conversion, and unmatched hashes are
		/// forwarded to HxObject.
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
		
		
		/// <summary>
		/// Returns the field boxed as an object; other hashes go to the base lookup.
		/// </summary>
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
		/// Adds percent and chance before the base class's names.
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
