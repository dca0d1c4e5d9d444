/*
 * Computes the perk bonus a base skin grants for one effect id. getValue looks up the skin's
 * definition in DefStorage. When the skin has a perk, it sums the value of every perk effect whose
 * key the PerkIdProvider maps to a list containing the requested effect id. getSourceValueMap
 * returns that same sum under the single key Skin. With no skin id, or a skin without a perk, the
 * result is 0.
 */
namespace evtedor.modules.perks {
	public class BaseSkinPerksProvider : global::evtedor.modules.perks.PerkProviderBase, global::haxe.lang.IHxObject, global::evtedor.modules.perks.IPerksProvider {
		
		public BaseSkinPerksProvider(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public BaseSkinPerksProvider(global::evtedor.core.DefStorage defs, string baseSkinId, PerkIdProvider idsProvider) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.modules.perks.BaseSkinPerksProvider.__hx_ctor_rambo_modules_perks_BaseSkinPerksProvider(this, defs, baseSkinId, idsProvider);
		}
		
		
		/// <summary>
		/// The base constructor runs after this class's fields are set and also receives
		/// idsProvider.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_perks_BaseSkinPerksProvider(global::evtedor.modules.perks.BaseSkinPerksProvider __hx_this, global::evtedor.core.DefStorage defs, string baseSkinId, PerkIdProvider idsProvider) {
			__hx_this.defs = defs;
			__hx_this.baseSkinId = baseSkinId;
			__hx_this.idsProvider = idsProvider;
			__hx_this.defs = defs;
			__hx_this.baseSkinId = baseSkinId;
			__hx_this.idsProvider = idsProvider;
			global::evtedor.modules.perks.PerkProviderBase.__hx_ctor_rambo_modules_perks_PerkProviderBase(__hx_this, idsProvider);
		}
		
		
		public override double getValue(string effectId) {
			// A null skin id skips the definitions entirely and falls through to the 0 result.
			if ((this.baseSkinId != null)) {
				object tmp = this.defs._get(new global::haxe.root.Array<object>(new object[]{"baseSkins", this.baseSkinId}));
				object tmp1;
				if ((tmp != null)) {
					tmp1 = tmp;
				}
				else {
					// A skin id with no baseSkins entry in the definitions throws rather than
					// yielding 0.
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/perks/BaseSkinPerksProvider.hx:18: characters 27-72)");
				}
				if ((global::haxe.lang.Runtime.getField(tmp1, "perk", 1247079662, true) != null)) {
					object tmp2;
					object tmp3 = global::haxe.lang.Runtime.getField(tmp1, "perk", 1247079662, true);
					if ((tmp3 != null)) {
						tmp2 = tmp3;
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/perks/BaseSkinPerksProvider.hx:20: characters 31-50)");
					}
					// default(double) is 0, so the sum starts from zero and stays 0 when no effect
					// key matches.
					double playerPerk = default(double);
					{
						int _g = 0;
						global::haxe.root.Array<object> _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(tmp2, "effects", 776725698, true));
						while (( _g < _g1.length )) {
							string skinEffectKey = global::haxe.lang.Runtime.toString(_g1.__get(_g));
							 ++_g;
							// Example: with effects a holding value 2 and b holding value 3, if
							// only getEffectIds(a) contains the requested id the result is 2. If
							// both contain it, the result is 5.
							if (( this.idsProvider.getEffectIds(skinEffectKey).indexOf(effectId, default(global::haxe.lang.Null<int>)) > -1 )) {
								playerPerk += global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(tmp2, "effects", 776725698, true), skinEffectKey), "value", 834174833, true);
							}
						}
					}
					return playerPerk;
				}
			}
			return 0.0;
		}
		
		
		/// <summary>
		/// A fresh object is built on each call, so changes a caller makes to it do not carry into
		/// later results.
		/// </summary>
		public override object getSourceValueMap(string effectId) {
			object value = new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			global::haxe.root.Reflect.setField(value, "Skin", this.getValue(effectId));
			return value;
		}
		
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 1114002190:
				{
					this.defs = ((global::evtedor.core.DefStorage) (@value) );
					return @value;
				}
				
				
				// A baseSkinId set through the runtime is converted to a string first.
				case 886435497:
				{
					this.baseSkinId = global::haxe.lang.Runtime.toString(@value);
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 294620923:
				{
					return ( (global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getValue", 294620923)) );
				}
				
				
				case 1918414556:
				{
					return ( (global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getSourceValueMap", 1918414556)) );
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 886435497:
				{
					return this.baseSkinId;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			baseArr.push("baseSkinId");
			baseArr.push("defs");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// Source of the baseSkins definitions, read on every getValue call.
		/// </summary>
		public global::evtedor.core.DefStorage defs;
		
		public string baseSkinId;

	}
}
