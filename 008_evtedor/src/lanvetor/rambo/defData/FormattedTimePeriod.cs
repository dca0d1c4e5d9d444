/*
 * Holds a time period as three optional parts, days, hours and minutes; each is null when absent
 * from the input and converted with toInt otherwise.
 */
namespace lanvetor.rambo.defData {
	public class FormattedTimePeriod {
		protected System.Nullable<int> _days;
		protected System.Nullable<int> _hours;
		protected System.Nullable<int> _minutes;
		public FormattedTimePeriod(object value) {
			// Parts are kept as given and are not normalized or summed. An hours value of 30 stays
			// 30 rather than becoming 1 day and 6 hours, and a missing part is null, not 0.
			if (haxe.root.Reflect.hasField(value, "days")) {
				this._days = (System.Nullable<int>)haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "days", 1113807511, true));
			}
			if (haxe.root.Reflect.hasField(value, "hours")) {
				this._hours = (System.Nullable<int>)haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "hours", 727985871, true));
			}
			if (haxe.root.Reflect.hasField(value, "minutes")) {
				this._minutes = (System.Nullable<int>)haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "minutes", 1407096607, true));
			}
		}
		public System.Nullable<int> minutes {
			get {
				return this._get_minutes();
			}
		}
		public System.Nullable<int> hours {
			get {
				return this._get_hours();
			}
		}
		public System.Nullable<int> days {
			get {
				return this._get_days();
			}
		}
		protected System.Nullable<int> _get_days() {
			return this._days;
		}
		protected System.Nullable<int> _get_hours() {
			return this._hours;
		}
		protected System.Nullable<int> _get_minutes() {
			return this._minutes;
		}
	}
}
