/*
 * Picks one entry from a list of options by turning a selection strategy into an index. getOption
 * reads the strategy and, where the strategy needs it, asks the held ActivitiesScheduler for a
 * week number or a completion count. It then adds an optional offset and wraps the result around
 * the options list. The remaining members let the Haxe runtime reach scheduler and getOption by
 * name.
 */
namespace evtedor.modules {
	public class OptionSelectorModule : global::haxe.lang.HxObject {
		
		public OptionSelectorModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public OptionSelectorModule(global::evtedor.modules.ActivitiesScheduler scheduler) {
			global::evtedor.modules.OptionSelectorModule.__hx_ctor_rambo_modules_OptionSelectorModule(this, scheduler);
		}
		
		
		protected static void __hx_ctor_rambo_modules_OptionSelectorModule(global::evtedor.modules.OptionSelectorModule __hx_this, global::evtedor.modules.ActivitiesScheduler scheduler) {
			__hx_this.scheduler = scheduler;
		}
		
		
		/// <summary>
		/// The options object must carry selectionStrategy and options and may carry offset. time
		/// is only passed on to the scheduler.
		/// </summary>
		public virtual object getOption(object options, double time) {
			object selectionStrategy = global::haxe.lang.Runtime.getField(options, "selectionStrategy", 1410996447, true);
			int index = 0;
			// Only the first field name of the strategy object picks the branch, and any other
			// name throws "invalid choice".
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(selectionStrategy).__get(0))) {
				case "activitiesSchedulerWeek":
				{
					index = this.scheduler.getWeekNumber(time);
					break;
				}
				
				
				case "activityCompletionsCount":
				{
					// The activity id is read from the nested activityCompletionsCount object
					// inside the strategy.
					index = this.scheduler.getActivityCompletionsCount(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(selectionStrategy, "activityCompletionsCount", 175379303, true), "activityId", 1492434826, true)), time);
					break;
				}
				
				
				case "single":
				{
					index = 0;
					break;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			// A missing offset counts as 0.
			object tmp = global::haxe.lang.Runtime.getField(options, "offset", 1614780307, true);
			index += ( (tmp == null) ? (0) : (global::haxe.lang.Runtime.toInt(tmp)) );
			global::haxe.root.Array<object> enabledOptions = ( (global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(options, "options", 1610494814, true)) );
			// The modulo makes the choice cycle. With week 5, offset 1 and four options, (5 + 1) %
			// 4 = 2 selects the third option.
			return enabledOptions.__get(index % enabledOptions.length);
		}
		
		
		/// <summary>
		/// Runtime field writes are dispatched by hash. Only scheduler is handled here, and other
		/// hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 158483003:
				{
					this.scheduler = ((global::evtedor.modules.ActivitiesScheduler) (@value) );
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
				case 158483003:
				{
					return this.scheduler;
				}
				
				
				case 668032171:
				{
					return ( (global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getOption", 668032171)) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// When getOption is called by name, its second argument is converted to double first.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 668032171:
				{
					return this.getOption(dynargs[0], global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			baseArr.push("scheduler");
			base.__hx_getFields(baseArr);
		}
		
		
		public global::evtedor.modules.ActivitiesScheduler scheduler;

	}
}
