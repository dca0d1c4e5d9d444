/*
 * Holds the clan invitation settings read from a dynamic object: two timing values, coldown and
 * delay, as doubles, and a minimum and maximum member count as ints. Each is copied only when its
 * key exists, and absent values default to 0.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// When the client invites a player into a clan: the delays and the member counts of the clans it looks for.
	/// </summary>
	public class ClanInvitingParameters
	{
		public ClanInvitingParameters(object value)
		{
			// The key is spelled coldown both in the data lookup and in the property, so a source
			// object using any other spelling leaves this at 0.
			if (global::haxe.root.Reflect.hasField(value, "coldown"))
			{
				this._coldown = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "coldown", 1746835618, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "delay"))
			{
				this._delay = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "delay", 1462163331, true));
			}
			
			// The two counts are stored independently and never compared here; an object with
			// neither key gives 0 for both.
			if (global::haxe.root.Reflect.hasField(value, "minMembersCount"))
			{
				this._minMembersCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "minMembersCount", 1836369384, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "maxMembersCount"))
			{
				this._maxMembersCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxMembersCount", 294588922, true));
			}
		}
		
		public double coldown { get { return this._get_coldown(); } }
		protected double _get_coldown() { return this._coldown; }
		
		public double delay { get { return this._get_delay(); } }
		protected double _get_delay() { return this._delay; }
		
		public int minMembersCount { get { return this._get_minMembersCount(); } }
		protected int _get_minMembersCount() { return this._minMembersCount; }
		
		public int maxMembersCount { get { return this._get_maxMembersCount(); } }
		protected int _get_maxMembersCount() { return this._maxMembersCount; }
		
		protected double _coldown;
		protected double _delay;
		protected int _minMembersCount;
		protected int _maxMembersCount;
	}
}
