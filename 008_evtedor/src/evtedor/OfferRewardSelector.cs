/*
 * Wraps an OptionSelectorModule and passes every getOption call straight to it, so callers hold
 * the selector while the module makes the choice. The constructor sets the module reference, and
 * the dynamic field setter can swap it later. The reflective overrides let the haxe runtime read
 * or write selectorModule and call getOption by field hash. Any unknown hash goes to the HxObject
 * base class.
 */
using System;

#pragma warning disable 109

namespace evtedor
{
	public class OfferRewardSelector : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Builds an instance with selectorModule left null. It stays null until something assigns
		/// it, for example through __hx_setField.
		/// </summary>
		public OfferRewardSelector(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public OfferRewardSelector(global::evtedor.modules.OptionSelectorModule selectorModule)
		{
			global::evtedor.OfferRewardSelector.__hx_ctor_rambo_OfferRewardSelector(this, selectorModule);
		}
		
		
		protected static void __hx_ctor_rambo_OfferRewardSelector(global::evtedor.OfferRewardSelector __hx_this, global::evtedor.modules.OptionSelectorModule selectorModule)
		{
			__hx_this.selectorModule = selectorModule;
		}
		
		
		/// <summary>
		/// getOption reads this on every call and does no null check, so it must be assigned before
		/// the first call.
		/// </summary>
		public global::evtedor.modules.OptionSelectorModule selectorModule;
		
		
		public virtual object getOption(object options, double time)
		{
			return this.selectorModule.getOption(options, time);
		}
		
		
		/// <summary>
		/// Hash 1180073259 is the one case handled here, and it assigns selectorModule. The value
		/// is cast to OptionSelectorModule before it is stored.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case (( int )(1180073259) ):
				{
					this.selectorModule = ((global::evtedor.modules.OptionSelectorModule) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case (( int )(1180073259) ):
				{
					return this.selectorModule;
				}
				
				
				case (( int )(668032171) ):
				{
					// Returns a Closure bound to this instance, so getOption can be passed around
					// as a value.
					return new global::haxe.lang.Closure(this, "getOption", 668032171);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case (( int )(668032171) ):
				{
					return this.getOption(((object) (dynargs[0]) ), global::haxe.lang.Runtime.toDouble(((object) (dynargs[1]) )));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds selectorModule before the base class appends its own field names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("selectorModule");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}


#pragma warning restore 109
