/*
 * Supplies the map item base type with levels by turning each raw level entry into a
 * CommandPostLevelDef.
 */
namespace lanvetor.rambo.defData
{
	using haxe.lang;
	
	public class CommandPostDef : MapItemDef
	{
		public CommandPostDef(object value): base(value)
		{
		}
		
		protected override MapItemLevelDef[] _init_levels(object value)
		{
			global::haxe.root.Array levelArray = ((global::haxe.root.Array) (value) );
			int length = levelArray.length;
			CommandPostLevelDef[] levels = new CommandPostLevelDef[length];
			// The array is filled back to front: length 3 visits indices 2, 1 and 0, and an empty
			// input gives an empty array.
			while (( (length--) > 0 ))
			{
				levels[length] = new CommandPostLevelDef(levelArray.__get(length));
			}
			return levels;
		}
	}
}
