/*
 * Pairs an Effect value with an integer chance and exposes the chance through getChance, which is
 * how it meets the ChanceProvider interface. Both values come from the constructor. The by-hash
 * switches let the Haxe runtime read or replace them and call getChance dynamically.
 */
#pragma warning disable 109, 162

namespace evtedor.battle.effects {
	public class ChanceEffect : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.battle.common.ChanceProvider {
		
		public ChanceEffect(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ChanceEffect(int chance, global::evtedor.battle.effects.Effect effect) {
			global::evtedor.battle.effects.ChanceEffect.__hx_ctor_evtedor_battle_effects_ChanceEffect(this, chance, effect);
		}
		
		
		/// <summary>
		/// Neither value is checked, so any int chance and a null effect are stored as given.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_effects_ChanceEffect(global::evtedor.battle.effects.ChanceEffect __hx_this, int chance, global::evtedor.battle.effects.Effect effect) {
			__hx_this.chance = chance;
			__hx_this.effect = effect;
		}
		
		
		/// <summary>
		/// Returns the field directly, so a change made through __hx_setField or __hx_setField_f
		/// shows on the next call.
		/// </summary>
		public virtual int getChance() {
			return this.chance;
		}
		
		
		/// <summary>
		/// A double is truncated toward zero, so a chance of 49.9 is stored as 49.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 930254324:
				{
					this.chance = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1621318289:
				{
					// Direct cast, so a value that is not an Effect throws InvalidCastException;
					// null is accepted.
					this.effect = ((global::evtedor.battle.effects.Effect) (value) );
					return value;
				}
				
				
				case 930254324:
				{
					this.chance = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 868816682:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getChance", 868816682)) );
				}
				
				
				case 1621318289:
				{
					return this.effect;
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
		
		
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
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
		
		
		/// <summary>
		/// getChance returns a value, so the boxed int comes back instead of null. dynargs are
		/// ignored.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			switch (hash) {
				case 868816682:
				{
					return this.getChance();
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("effect");
			baseArr.push("chance");
			base.__hx_getFields(baseArr);
		}
		
		
		public int chance;
		
		public global::evtedor.battle.effects.Effect effect;
		
	}
}
