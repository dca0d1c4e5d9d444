/*
 * Perk provider that contributes nothing. getValue returns 0 for any effect id, and
 * getSourceValueMap returns a new empty object. One shared instance is built when the class is
 * first used. The base constructor gets null for the id provider, since neither method here calls
 * it.
 */
namespace evtedor.modules.perks {
	public class EmptyPerkProvider : global::evtedor.modules.perks.PerkProviderBase, global::haxe.lang.IHxObject, global::evtedor.modules.perks.IPerksProvider {
		
		public EmptyPerkProvider(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public EmptyPerkProvider() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.modules.perks.EmptyPerkProvider.__hx_ctor_rambo_modules_perks_EmptyPerkProvider(this);
		}
		
		
		protected static void __hx_ctor_rambo_modules_perks_EmptyPerkProvider(global::evtedor.modules.perks.EmptyPerkProvider __hx_this) {
			global::evtedor.modules.perks.PerkProviderBase.__hx_ctor_rambo_modules_perks_PerkProviderBase(__hx_this, null);
		}
		
		
		public override double getValue(string effectId) {
			return 0.0;
		}
		
		
		/// <summary>
		/// A new empty object per call, so no source keys are reported and callers cannot alter a
		/// shared result.
		/// </summary>
		public override object getSourceValueMap(string effectId) {
			return new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1918414556:
				{
					return ( (global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getSourceValueMap", 1918414556)) );
				}
				
				
				case 294620923:
				{
					return ( (global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getValue", 294620923)) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Runs once before the type is first used and creates instance with the parameterless
		/// constructor.
		/// </summary>
		static EmptyPerkProvider() {
			global::evtedor.modules.perks.EmptyPerkProvider.instance = new global::evtedor.modules.perks.EmptyPerkProvider();
		}
		
		
		/// <summary>
		/// The shared instance set by the static constructor.
		/// </summary>
		public static global::evtedor.modules.perks.EmptyPerkProvider instance;

	}
}
