using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// How a chest picks its reward categories: by the player's league, the categories and their
	/// weights.
	/// </summary>
	public class ChestDef_rewardLogic
	{
		public ChestDef_rewardLogic(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "league"))
			{
				this._league = global::lanvetor.DataConvert.array<global::System.Collections.Generic.Dictionary<string, double>>(global::haxe.lang.Runtime.getField(value, "league", 376426415, true), (v) => global::lanvetor.DataConvert.dictionary<string, double>(v, (k) => k, (v) => global::haxe.lang.Runtime.toDouble(v)));
			}
			
		}
		
		public global::System.Collections.Generic.Dictionary<string, double>[] league { get { return this._get_league(); } }
		protected global::System.Collections.Generic.Dictionary<string, double>[] _get_league() { return this._league; }
		
		protected global::System.Collections.Generic.Dictionary<string, double>[] _league;
	}
}
