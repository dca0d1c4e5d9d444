/*
 * Turns a service result into a stored battle report. useResult passes data through
 * copyObjectDynamic and hands the result to the battle reports module, which it reaches through
 * the Context kept at construction. The time argument is not used. The runtime overrides let
 * dynamic callers read or replace context and fetch or invoke useResult by its hash.
 */
namespace evtedor.services
{
	public class AddBattleReportServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, evtedor.services.IServiceHandler
	{
		public AddBattleReportServiceHandler(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public AddBattleReportServiceHandler(evtedor.Context ctx) : this(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.services.AddBattleReportServiceHandler.__hx_ctor_rambo_services_AddBattleReportServiceHandler(this, ctx);
		}
		
		
		public static void __hx_ctor_rambo_services_AddBattleReportServiceHandler(global::evtedor.services.AddBattleReportServiceHandler __hx_this, evtedor.Context ctx)
		{
			__hx_this.context = ctx;
		}
		
		
		public evtedor.Context context;
		
		public virtual void useResult(double time, object data)
		{
			object report = evtedor.core.CopyObject.copyObjectDynamic(data);
			// The report added is the value returned by copyObjectDynamic, not the data argument
			// itself.
			this.context.modules.battleReports.addReport(report);
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((evtedor.Context) (value) );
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
				case 427267567:
				{
					return this.context;
				}
				
				
				case 1057945732:
				{
					// Each dynamic read of the method builds a new Closure bound to this instance.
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
					// dynargs[0] is converted to the double time, and dynargs[1] is passed through
					// unchanged as data. The void call then falls through to return null.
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
		
		
		public override void __hx_getFields(haxe.root.Array<object> baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
