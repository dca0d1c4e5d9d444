/*
 * Converts a dynamic object into three read-only values: an integer league and two strings.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A base of the headhunting event: its league, location and player name.
	/// </summary>
	public class HhBaseDef
	{
		/// <summary>
		/// Each key is optional. A missing league stays 0 and a missing location or player name
		/// stays null, so a missing league cannot be told apart from an explicit league 0.
		/// </summary>
		public HhBaseDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "league"))
			{
				// toInt converts whatever the league field holds, and no range is checked.
				this._league = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "league", 376426415, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "location"))
			{
				this._location = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "location", 1699114549, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "playerName"))
			{
				this._playerName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "playerName", 734088780, true));
			}
			
		}
		
		public int league { get { return this._get_league(); } }
		protected int _get_league() { return this._league; }
		
		public string location { get { return this._get_location(); } }
		protected string _get_location() { return this._location; }
		
		public string playerName { get { return this._get_playerName(); } }
		protected string _get_playerName() { return this._playerName; }
		
		protected int _league;
		protected string _location;
		protected string _playerName;
	}
}
