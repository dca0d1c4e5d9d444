/*
 * Turns a dynamic definition object into the builders' base definition: after the MapItemDef
 * constructor runs, each of the three market strings is copied only when its key is present, so a
 * missing key leaves that property null, and each level is built by the _init_levels override as a
 * BuildersBaseLevelDef.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The builders' base: how the market shows its upgrade (title, description, image); its levels are
	/// BuildersBaseLevelDef.
	/// </summary>
	public class BuildersBaseDef : global::lanvetor.rambo.defData.MapItemDef
	{
		public BuildersBaseDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "marketTitle"))
			{
				this._marketTitle = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "marketTitle", 2135410236, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "marketDescription"))
			{
				this._marketDescription = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "marketDescription", 76401824, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "marketImage"))
			{
				this._marketImage = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "marketImage", 745918463, true));
			}
		}
		
		public string marketTitle { get { return this._get_marketTitle(); } }
		protected string _get_marketTitle() { return this._marketTitle; }
		
		public string marketDescription { get { return this._get_marketDescription(); } }
		protected string _get_marketDescription() { return this._marketDescription; }
		
		public string marketImage { get { return this._get_marketImage(); } }
		protected string _get_marketImage() { return this._marketImage; }
		
		/// <summary>
		/// The base constructor calls this override, so it must not rely on any fields of this class
		/// being set yet.
		/// </summary>
		protected override global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			// The cast throws when the levels value is not a Haxe Array; an empty array gives an
			// empty result.
			global::haxe.root.Array levelsSource = ((global::haxe.root.Array) (value) );
			int levelCount = levelsSource.length;
			global::lanvetor.rambo.defData.BuildersBaseLevelDef[] levels = new global::lanvetor.rambo.defData.BuildersBaseLevelDef[levelCount];
			// Counting down keeps each level at its source index: with three levels the loop fills
			// 2, 1, then 0, and the post-decrement stops it there.
			while (((levelCount)-- > 0))
			{
				// The array is returned as MapItemLevelDef[], so callers must cast an element to
				// read maxBuilders.
				levels[levelCount] = new global::lanvetor.rambo.defData.BuildersBaseLevelDef(levelsSource.__get(levelCount));
			}
			return levels;
		}
		
		protected string _marketTitle;
		protected string _marketDescription;
		protected string _marketImage;
	}
}
