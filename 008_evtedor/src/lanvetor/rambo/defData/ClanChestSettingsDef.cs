/*
 * Holds the clan chest settings: an enabled flag, three timing values (offset, period, duration),
 * the points-per-win settings and the list of weekly chests. Every field is read only when
 * present, so a missing enabled flag reads as false and missing timing values read as 0.0. The
 * chests array is built by DataConvert.array, which passes each element to the ClanChestDef
 * constructor, so each entry parses its own week, points and rewards.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The clan chest: whether it runs, its periods, the points a won battle brings and the chests
	/// by week.
	/// </summary>
	public class ClanChestSettingsDef
	{
		public ClanChestSettingsDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "enabled"))
			{
				this._enabled = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "enabled", 2117141633, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "offset"))
			{
				this._offset = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "offset", 1614780307, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "period"))
			{
				this._period = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "period", 991650049, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "duration"))
			{
				this._duration = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "pointsPerWin"))
			{
				// pointsPerWin is wrapped in its own type, which reads the sub-object; when the
				// key is absent the property is null.
				this._pointsPerWin = new global::lanvetor.rambo.defData.ClanChestSettingsDef_pointsPerWin(global::haxe.lang.Runtime.getField(value, "pointsPerWin", 790164930, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "chests"))
			{
				// Array order follows the source list; nothing here sorts chests by week or checks
				// that weeks are unique, so a caller looking up a week has to search the array.
				this._chests = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ClanChestDef>(global::haxe.lang.Runtime.getField(value, "chests", 974865042, true), (v) => new global::lanvetor.rambo.defData.ClanChestDef(v));
			}
			
		}
		
		public bool enabled { get { return this._get_enabled(); } }
		protected bool _get_enabled() { return this._enabled; }
		
		public double offset { get { return this._get_offset(); } }
		protected double _get_offset() { return this._offset; }
		
		public double period { get { return this._get_period(); } }
		protected double _get_period() { return this._period; }
		
		public double duration { get { return this._get_duration(); } }
		protected double _get_duration() { return this._duration; }
		
		public global::lanvetor.rambo.defData.ClanChestSettingsDef_pointsPerWin pointsPerWin { get { return this._get_pointsPerWin(); } }
		protected global::lanvetor.rambo.defData.ClanChestSettingsDef_pointsPerWin _get_pointsPerWin() { return this._pointsPerWin; }
		
		public global::lanvetor.rambo.defData.ClanChestDef[] chests { get { return this._get_chests(); } }
		protected global::lanvetor.rambo.defData.ClanChestDef[] _get_chests() { return this._chests; }
		
		protected bool _enabled;
		protected double _offset;
		protected double _period;
		protected double _duration;
		protected global::lanvetor.rambo.defData.ClanChestSettingsDef_pointsPerWin _pointsPerWin;
		protected global::lanvetor.rambo.defData.ClanChestDef[] _chests;
	}
}
