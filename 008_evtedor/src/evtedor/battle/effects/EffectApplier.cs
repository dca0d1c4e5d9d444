/*
 * Base class with two virtual methods, apply and remove, that do nothing here; a derived class can
 * override them. The runtime switches expose both as closures, or as direct calls by hash, and
 * dynamic calls to either one return null.
 */
#pragma warning disable 109, 162

namespace evtedor.battle.effects {
	public class EffectApplier : global::haxe.lang.HxObject {
		
		public EffectApplier(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public EffectApplier() {
			global::evtedor.battle.effects.EffectApplier.__hx_ctor_evtedor_battle_effects_EffectApplier(this);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_effects_EffectApplier(global::evtedor.battle.effects.EffectApplier __hx_this) {
		}
		
		
		public virtual void apply() {
		}
		
		
		/// <summary>
		/// Runtime dispatch uses the plain name "remove", as the closure below shows.
		/// </summary>
		public virtual void @remove() {
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 76061764:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "remove", 76061764)) );
				}
				
				
				case 607880558:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "apply", 607880558)) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Calls dispatch virtually, so an override in a derived class runs. dynargs are ignored.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			switch (hash) {
				case 76061764:
				{
					this.@remove();
					break;
				}
				
				
				case 607880558:
				{
					this.apply();
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
	}
}
