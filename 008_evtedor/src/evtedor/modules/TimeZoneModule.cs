using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Periods (days, weeks, event cycles) counted in the player's local time: self.tzOffset (in
	/// milliseconds, like every time) is added to the time before it is cut into periods. A period
	/// starts eventOffset after the local midnight of day 0.
	/// </summary>
	public class TimeZoneModule : HxObject {
		public const double DAY = 86400000.0;
		public const double WEEK = 6.048E+8;
		/// <summary>
		/// The first Monday, 1970-01-05, counted from the epoch: weeks start on Mondays.
		/// </summary>
		public const double WEEK_START = 4 * DAY;

		public evtedor.core.DataStorage storage;
		public evtedor.core.DefStorage defs;

		public TimeZoneModule(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs) {
			this.storage = storage;
			this.defs = defs;
		}

		/// <summary>
		/// The module itself holds the storage and defs its callers read (context.storage).
		/// </summary>
		public TimeZoneModule context {
			get { return this; }
		}

		public virtual int getPeriodNumber(double time, double userOffset, double eventOffset, double period) {
			return (int) System.Math.Floor((time + userOffset - eventOffset) / period);
		}

		public virtual double getPeriodStartTime(int periodNum, double userOffset, double eventOffset, double period) {
			return periodNum * period + eventOffset - userOffset;
		}

		/// <summary>
		/// When the local week of time ends; timeOffset moves the week's start from Monday midnight.
		/// </summary>
		public virtual double getWeekEnd(double time, double userOffset, double timeOffset) {
			int week = this.getPeriodNumber(time, userOffset, WEEK_START + timeOffset, WEEK);
			return this.getPeriodStartTime(week + 1, userOffset, WEEK_START + timeOffset, WEEK);
		}

		double getTzOffset() {
			object tzOffset = this.storage._get(new Array(new object[]{"self", "tzOffset"}));
			return (tzOffset != null) ? Runtime.toDouble(tzOffset) : 0;
		}

		/// <summary>
		/// Counts the days on which the player started a session (self.dailySession): a session on a
		/// new local day (days turn at commonVariables.globalUpdateTimeOffset) adds one. The start of
		/// this session is kept in sessionStartTime, the one before (none at the first session) in
		/// previousSessionStartTime.
		/// </summary>
		public virtual void updateDailySession(double time) {
			object dayOffsetValue = this.defs._get(new Array(new object[]{"commonVariables", "globalUpdateTimeOffset"}));
			double dayOffset = (dayOffsetValue != null) ? Runtime.toDouble(dayOffsetValue) : 0;
			double tzOffset = this.getTzOffset();
			object lastStart = this.storage._get(new Array(new object[]{"self", "sessionStartTime"}));
			object dailySession = this.storage._get(new Array(new object[]{"self", "dailySession"}));
			int sessions = (dailySession != null) ? Runtime.toInt(dailySession) : 0;
			bool newDay = sessions == 0 || lastStart == null || this.getPeriodNumber(Runtime.toDouble(lastStart), tzOffset, dayOffset, DAY) != this.getPeriodNumber(time, tzOffset, dayOffset, DAY);
			if (newDay) {
				this.storage._set(new Array(new object[]{"self", "dailySession"}), sessions + 1);
			}
			if (lastStart != null && sessions > 0) {
				this.storage._set(new Array(new object[]{"self", "previousSessionStartTime"}), lastStart);
			}
			this.storage._set(new Array(new object[]{"self", "sessionStartTime"}), time);
		}
	}
}
