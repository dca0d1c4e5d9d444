/*
 * Builds a read-only view of one condition entry from a dynamic object. Each of the three keys is
 * copied only when present, and a missing key leaves its field null. The nested limit and time
 * objects are wrapped in their own definition types, and the offline value becomes a nullable
 * double.
 */
namespace lanvetor.rambo.defData
{
	using haxe.lang;
	
	public class ClientActionCampaignDef_conditions_element
	{
		public ClientActionCampaignDef_conditions_element(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "limitCount"))
				_limitCount = new LimitCountDef(Runtime.getField(value, "limitCount", 1278050196, true));
				
			if (global::haxe.root.Reflect.hasField(value, "offlineTime"))
				_offlineTime = Runtime.toDouble(Runtime.getField(value, "offlineTime", 343028880, true));
				
			if (global::haxe.root.Reflect.hasField(value, "timeLimit"))
				_timeLimit = new TimeLimitDef(Runtime.getField(value, "timeLimit", 703722478, true));
		}
		protected LimitCountDef _limitCount = null;
		/// <summary>
		/// Nullable, so a missing offlineTime key stays null and can be told apart from an explicit
		/// 0.
		/// </summary>
		protected System.Nullable<double> _offlineTime = null;
		protected TimeLimitDef _timeLimit = null;
	    public TimeLimitDef timeLimit { get {return _get_timeLimit();}}
	    public System.Nullable<double> offlineTime { get {return _get_offlineTime();}}
	    public LimitCountDef limitCount { get {return _get_limitCount();}}
		
		protected LimitCountDef _get_limitCount() {return _limitCount;}
		
		protected System.Nullable<double> _get_offlineTime() {return _offlineTime;}
		
		protected TimeLimitDef _get_timeLimit() {return _timeLimit;}
	
	}
}
