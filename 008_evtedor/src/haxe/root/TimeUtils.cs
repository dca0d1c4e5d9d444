using haxe.lang;

namespace haxe.root {
	/// <summary>
	/// Time spans in milliseconds, the unit of every time in the state and the defs.
	/// </summary>
	public class TimeUtils : HxObject {
		/// <summary>
		/// The whole length of consecutive spans, e.g. the stage durations of an activity.
		/// </summary>
		public static double summarizeTimeSpans(Array spans) {
			double total = 0;
			for (int i = 0; i < spans.length; i++) {
				total += Runtime.toDouble(spans.__get(i));
			}
			return total;
		}

		/// <summary>
		/// A period written as {days, hours, minutes} (each optional) as a span: {days: 1, hours: 2}
		/// is 26 hours.
		/// </summary>
		public static double formattedTimePeriodtoTimeSpan(object period) {
			if (period == null) {
				return 0;
			}
			double days = Reflect.hasField(period, "days") ? Runtime.toDouble(Reflect.field(period, "days")) : 0;
			double hours = Reflect.hasField(period, "hours") ? Runtime.toDouble(Reflect.field(period, "hours")) : 0;
			double minutes = Reflect.hasField(period, "minutes") ? Runtime.toDouble(Reflect.field(period, "minutes")) : 0;
			return ((days * 24 + hours) * 60 + minutes) * 60000.0;
		}
	}
}
