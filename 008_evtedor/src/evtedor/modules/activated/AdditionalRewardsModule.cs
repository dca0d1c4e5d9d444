/*
 * Answers whether the AdditionalRewards feature type is active at a required tier. It asks
 * ActivatedFeaturesModule for the highest active tier among features of that type. isActive builds
 * on getCurrentTierLevel, and the remaining members expose the field and both methods for dynamic
 * access.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.modules.activated {
	public class AdditionalRewardsModule : HxObject {
		public AdditionalRewardsModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public AdditionalRewardsModule(global::evtedor.modules.activated.ActivatedFeaturesModule activatedFeatures) {
			global::evtedor.modules.activated.AdditionalRewardsModule.__hx_ctor_evtedor_modules_activated_AdditionalRewardsModule(this, activatedFeatures);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_activated_AdditionalRewardsModule(global::evtedor.modules.activated.AdditionalRewardsModule __hx_this, global::evtedor.modules.activated.ActivatedFeaturesModule activatedFeatures) {
			__hx_this.activatedFeatures = activatedFeatures;
		}
		
		
		/// <summary>
		/// Returns null when no AdditionalRewards feature is active at time; otherwise it returns
		/// the highest active tier level, boxed as an object.
		/// </summary>
		public virtual object getCurrentTierLevel(double time) {
			return this.activatedFeatures.getActiveFeatureTierLevelWithType("AdditionalRewards", time);
		}
		
		
		/// <summary>
		/// Requires at least the given tier: with a current level of 2, a requirement of 1 or 2
		/// gives true and 3 gives false. When no feature is active, every requirement gives false,
		/// including 0.
		/// </summary>
		public virtual bool isActive(int requiredTierLevel, double time) {
			object currentTierLevel = this.getCurrentTierLevel(time);
			if (( currentTierLevel != default(object) )) {
				return ( global::haxe.lang.Runtime.toInt(currentTierLevel) >= requiredTierLevel );
			}
			
			return false;
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			int fieldHash = hash;
			// Only the activatedFeatures hash is handled here; any other hash goes to the base
			// class.
			if (( fieldHash != 643859310 )) {
			}
			else {
				this.activatedFeatures = ((global::evtedor.modules.activated.ActivatedFeaturesModule) (value) );
				return value;
			}
			
			return base.__hx_setField(field, hash, value, handleProperties);
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 643859310:
				{
					return this.activatedFeatures;
				}
				
				
				case 1857019216:
				{
					return new global::haxe.lang.Closure(this, "isActive", 1857019216);
				}
				
				
				case 983745087:
				{
					return new global::haxe.lang.Closure(this, "getCurrentTierLevel", 983745087);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Each case converts dynargs to the method's parameter types before calling it.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 1857019216:
				{
					return this.isActive(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 983745087:
				{
					return this.getCurrentTierLevel(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("activatedFeatures");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// Shared module whose tier queries this class wraps; it is supplied at construction.
		/// </summary>
		public global::evtedor.modules.activated.ActivatedFeaturesModule activatedFeatures;
	}
}
