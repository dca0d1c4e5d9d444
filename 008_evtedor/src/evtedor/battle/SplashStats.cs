/*
 * Holds three integers (chance, radius and damageMultiplier) and exposes them to name-based access
 * through the haxe.lang runtime; nothing in this type acts on the values. The three-argument
 * constructor assigns them through a static initializer and the EmptyObject one leaves them at 0.
 * Each dispatch method checks damageMultiplier, radius and chance before deferring to HxObject.
 */
using haxe.lang;
namespace evtedor.battle{
	public class SplashStats : HxObject {
		public SplashStats(global::haxe.lang.EmptyObject empty){
		}
		
		
		public SplashStats(int chance, int radius, int damageMultiplier){
			global::evtedor.battle.SplashStats.__hx_ctor_rambo_battle_SplashStats(this, chance, radius, damageMultiplier);
		}
		
		
		/// <summary>
		/// Stores the arguments as given; a zero or negative radius is not rejected.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_SplashStats(global::evtedor.battle.SplashStats __hx_this, int chance, int radius, int damageMultiplier){
			unchecked {
				__hx_this.chance = chance;
				__hx_this.radius = radius;
				__hx_this.damageMultiplier = damageMultiplier;
			}
			
		}
		
		
		public int chance;
		
		public int radius;
		
		public int damageMultiplier;
		
		/// <summary>
		/// Truncates toward zero when storing, so a radius of 3.7 is kept as 3, but returns 3.7 to
		/// the caller.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties){
			unchecked {
				switch (hash){
					case 1467153616:
					{
						this.damageMultiplier = ((int) (@value) );
						return @value;
					}

					
					case 821481554:
					{
						this.radius = ((int) (@value) );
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
		/// Same three cases for boxed input, converted with Runtime.toInt; the original object is
		/// returned.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties){
			unchecked {
				switch (hash){
					case 1467153616:
					{
						this.damageMultiplier = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 821481554:
					{
						this.radius = global::haxe.lang.Runtime.toInt(@value);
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
		/// Returns the chosen field boxed as an object; unmatched hashes go to the base lookup.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			unchecked {
				switch (hash){
					case 1467153616:
					{
						return this.damageMultiplier;
					}

					
					case 821481554:
					{
						return this.radius;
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
		/// Numeric read path that returns the int widened to double.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties){
			unchecked {
				switch (hash){
					case 1467153616:
					{
						return ((double) (this.damageMultiplier) );
					}

					
					case 821481554:
					{
						return ((double) (this.radius) );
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
		/// Names are pushed in the same order as the switch cases, followed by whatever HxObject
		/// adds.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("damageMultiplier");
			baseArr.push("radius");
			baseArr.push("chance");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
