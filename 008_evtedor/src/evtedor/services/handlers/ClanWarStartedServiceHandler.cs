/*
 * Passes the stageEndTime of a clan war start notice to ClanWarFirstPeriodModule.initFirstPeriod,
 * as long as that end time is later than the handler's time argument. The only state is the module
 * reference set by the constructor, and the __hx_ overrides give dynamic access to that field and
 * to useResult.
 */
namespace evtedor.services.handlers
{
	/// <summary>
	/// Starts the first clan war period from a server notice.
	/// </summary>
	public class ClanWarStartedServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, evtedor.services.IServiceHandler
	{
		public ClanWarStartedServiceHandler(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClanWarStartedServiceHandler(global::evtedor.modules.ClanWarFirstPeriodModule clanWarFirstPeriod) : this(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.services.handlers.ClanWarStartedServiceHandler.__hx_ctor_rambo_services_ClanWarStartedServiceHandler(this, clanWarFirstPeriod);
		}
		
		
		public static void __hx_ctor_rambo_services_ClanWarStartedServiceHandler(global::evtedor.services.handlers.ClanWarStartedServiceHandler __hx_this, global::evtedor.modules.ClanWarFirstPeriodModule clanWarFirstPeriod)
		{
			__hx_this.clanWarFirstPeriod = clanWarFirstPeriod;
		}
		
		
		public global::evtedor.modules.ClanWarFirstPeriodModule clanWarFirstPeriod;
		
		/// <summary>
		/// time and stageEndTime are compared as plain doubles, so both must use the same clock and
		/// unit. Example: time 1000 with stageEndTime 5000 starts the period ending at 5000, while
		/// stageEndTime 1000 or 900 does nothing. stageEndTime is read twice from data, once for
		/// the check and once for the call.
		/// </summary>
		public virtual void useResult(double time, object data)
		{
			// A notice whose stageEndTime has already passed, or equals the current time, is
			// ignored, so an outdated message cannot start a period that is already over.
			if (( haxe.lang.Runtime.compare(((double) (time) ), ((double) (haxe.lang.Runtime.getField_f(data, "stageEndTime", 913913450, true)) )) < 0 ))
			{
				this.clanWarFirstPeriod.initFirstPeriod(haxe.lang.Runtime.getField_f(data, "stageEndTime", 913913450, true));
			}
			
		}
		
		
		/// <summary>
		/// The cast throws InvalidCastException when value is not a ClanWarFirstPeriodModule.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 988155775:
				{
					this.clanWarFirstPeriod = ((global::evtedor.modules.ClanWarFirstPeriodModule) (value) );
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
				case 988155775:
				{
					return this.clanWarFirstPeriod;
				}
				
				
				case 1057945732:
				{
					return new haxe.lang.Closure(this, "useResult", 1057945732);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1057945732:
				{
					this.useResult(((double) (haxe.lang.Runtime.toDouble(dynargs[0])) ), dynargs[1]);
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Only clanWarFirstPeriod is reported as a field. useResult is reached through
		/// __hx_getField and __hx_invokeField, but it is not listed here.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array<object> baseArr)
		{
			baseArr.push("clanWarFirstPeriod");
			base.__hx_getFields(baseArr);
		}
		
	}
}
