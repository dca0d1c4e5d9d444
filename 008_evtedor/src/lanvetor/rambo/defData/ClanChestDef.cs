/*
 * Describes one clan chest entry: a week number, a point count and its rewards, read from a
 * dynamic object. week and points fall back to 0 when absent. rewards stays null unless the source
 * has a rewards object, which is handed to CommonRewardDef to parse.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A clan chest of a week: the points it takes and its rewards.
	/// </summary>
	public class ClanChestDef
	{
		public ClanChestDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "week"))
			{
				this._week = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "week", 1324703732, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "points"))
			{
				this._points = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "points", 1999508003, true));
			}
			
			// The rewards sub-object is passed straight to CommonRewardDef; callers reading
			// rewards must handle null for entries defined without it.
			if (global::haxe.root.Reflect.hasField(value, "rewards"))
			{
				this._rewards = new global::lanvetor.rambo.defData.CommonRewardDef(global::haxe.lang.Runtime.getField(value, "rewards", 733865508, true));
			}
			
		}
		
		public int week { get { return this._get_week(); } }
		protected int _get_week() { return this._week; }
		
		public int points { get { return this._get_points(); } }
		protected int _get_points() { return this._points; }
		
		public global::lanvetor.rambo.defData.CommonRewardDef rewards { get { return this._get_rewards(); } }
		protected global::lanvetor.rambo.defData.CommonRewardDef _get_rewards() { return this._rewards; }
		
		protected int _week;
		protected int _points;
		protected global::lanvetor.rambo.defData.CommonRewardDef _rewards;
	}
}
