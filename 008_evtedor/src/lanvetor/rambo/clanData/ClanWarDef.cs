/*
 * Holds fixed clan war settings read once from a dynamic object: stage durations keyed by name,
 * member and attack counts, win points and an attack disabled time. Every field is optional and
 * tested with Reflect.hasField, so a missing one stays 0 or null. The class has no Dispatch and no
 * events, so after construction nothing in it changes its values.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// The clan war: its stages and their durations, the attacks each member has, the points a
	/// win brings and how long attacks stay closed.
	/// </summary>
	public class ClanWarDef
	{
		public ClanWarDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "stageDurations"))
			{
				this._stageDurations = global::lanvetor.DataConvert.dictionary<string, double>(global::haxe.lang.Runtime.getField(value, "stageDurations", 957253633, true), (k) => k, (v) => global::haxe.lang.Runtime.toDouble(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "minMembersCount"))
			{
				// Missing counts stay 0, so a zero here cannot be told apart from an absent field.
				this._minMembersCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "minMembersCount", 1836369384, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "defaultAttacksCount"))
			{
				this._defaultAttacksCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "defaultAttacksCount", 846657413, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "maxAttacksCount"))
			{
				this._maxAttacksCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxAttacksCount", 1664807400, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "winPoints"))
			{
				// winPoints becomes an int array with each element passed through toInt; a missing
				// field leaves it null, so it needs a null check before indexing.
				this._winPoints = global::lanvetor.DataConvert.array<int>(global::haxe.lang.Runtime.getField(value, "winPoints", 233057119, true), (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "attackDisabledTime"))
			{
				// A missing attackDisabledTime leaves 0.0.
				this._attackDisabledTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "attackDisabledTime", 860846993, true));
			}
			
		}
		
		public global::System.Collections.Generic.Dictionary<string, double> stageDurations { get { return this._get_stageDurations(); } }
		protected global::System.Collections.Generic.Dictionary<string, double> _get_stageDurations() { return this._stageDurations; }
		
		public int minMembersCount { get { return this._get_minMembersCount(); } }
		protected int _get_minMembersCount() { return this._minMembersCount; }
		
		public int defaultAttacksCount { get { return this._get_defaultAttacksCount(); } }
		protected int _get_defaultAttacksCount() { return this._defaultAttacksCount; }
		
		public int maxAttacksCount { get { return this._get_maxAttacksCount(); } }
		protected int _get_maxAttacksCount() { return this._maxAttacksCount; }
		
		public int[] winPoints { get { return this._get_winPoints(); } }
		protected int[] _get_winPoints() { return this._winPoints; }
		
		public double attackDisabledTime { get { return this._get_attackDisabledTime(); } }
		protected double _get_attackDisabledTime() { return this._attackDisabledTime; }
		
		protected global::System.Collections.Generic.Dictionary<string, double> _stageDurations;
		protected int _minMembersCount;
		protected int _defaultAttacksCount;
		protected int _maxAttacksCount;
		protected int[] _winPoints;
		protected double _attackDisabledTime;
	}
}
