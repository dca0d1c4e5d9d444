/*
 * Holds two integer arrays for clan matchmaking, levels and levelStages, each built by
 * DataConvert.array with toInt applied to every element.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// How opponent clans are matched: by level and by level stage.
	/// </summary>
	public class ClanMatchmakingDef
	{
		public ClanMatchmakingDef(object value)
		{
			// The arrays are read independently, so nothing here makes their lengths match; a
			// missing key leaves that array null rather than empty.
			if (global::haxe.root.Reflect.hasField(value, "levels"))
			{
				this._levels = global::lanvetor.DataConvert.array<int>(global::haxe.lang.Runtime.getField(value, "levels", 609205871, true), (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "levelStages"))
			{
				this._levelStages = global::lanvetor.DataConvert.array<int>(global::haxe.lang.Runtime.getField(value, "levelStages", 1291354265, true), (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
		}
		
		public int[] levels { get { return this._get_levels(); } }
		protected int[] _get_levels() { return this._levels; }
		
		public int[] levelStages { get { return this._get_levelStages(); } }
		protected int[] _get_levelStages() { return this._levelStages; }
		
		protected int[] _levels;
		protected int[] _levelStages;
	}
}
