/*
 * Service handler that hands each result to a BattleReportsModule: useResult ignores its numeric
 * first argument and passes the report to battleReports.addReport. The reflection overrides let
 * dynamic callers set or read battleReports, fetch useResult as a closure, or invoke it by hash.
 */
using System;

namespace evtedor.services.handlers
{
	public class AddBattleReportServiceHandler : haxe.lang.HxObject, evtedor.services.IServiceHandler
	{
		/// <summary>
		/// This overload skips the constructor helper, leaving battleReports null; it must be set
		/// before useResult runs.
		/// </summary>
		public AddBattleReportServiceHandler(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public AddBattleReportServiceHandler(evtedor.modules.BattleReportsModule battleReports)
		{
			unchecked
			{
				evtedor.services.handlers.AddBattleReportServiceHandler.__hx_ctor_rambo_services_handlers_AddBattleReportServiceHandler(this, battleReports);
			}
		}
		
		
		protected static void __hx_ctor_rambo_services_handlers_AddBattleReportServiceHandler(evtedor.services.handlers.AddBattleReportServiceHandler __hx_this, evtedor.modules.BattleReportsModule battleReports)
		{
			__hx_this.battleReports = battleReports;
		}
		
		
		public evtedor.modules.BattleReportsModule battleReports;
		
		/// <summary>
		/// The double argument is not read; only the report is passed on to the module.
		/// </summary>
		public virtual void useResult(double _, object report)
		{
			this.battleReports.addReport(report);
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 755030759:
				{
					this.battleReports = ((evtedor.modules.BattleReportsModule) (value) );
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
				case 1057945732:
				{
					// Getting useResult dynamically wraps it in a new Closure bound to this
					// instance.
					return ((haxe.lang.Function) (new haxe.lang.Closure(this, "useResult", 1057945732)) );
				}
				
				
				case 755030759:
				{
					return this.battleReports;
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
				case 1057945732:
				{
					// Dynamic invocation converts the first argument to double and passes the
					// second as it is, so dynargs must hold at least two entries.
					this.useResult(haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1]);
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// useResult returns nothing, so a dynamic call that reaches it yields null.
			return null;
		}
		
		
		public override void __hx_getFields(haxe.root.Array baseArr)
		{
			// Pushed before the base call, so the base class's names follow it in baseArr.
			baseArr.push("battleReports");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}
