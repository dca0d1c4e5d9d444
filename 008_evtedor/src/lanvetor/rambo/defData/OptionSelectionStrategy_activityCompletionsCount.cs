/*
 * Holds a single required activity id string read from the raw object and returned as is.
 */
using haxe.root;

namespace lanvetor.rambo.defData {
	public class OptionSelectionStrategy_activityCompletionsCount {
		protected string _activityId;
		
		
		public OptionSelectionStrategy_activityCompletionsCount(object value ) {
			this._activityId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "activityId", 1492434826, true));
		}
		
		
		public string activityId {
			get { return this._get_activityId(); }
		}
		
		
		protected string _get_activityId() {
			return this._activityId;
		}
		
		
	}
}
