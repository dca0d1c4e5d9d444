/*
 * Reuses all TowerDef parsing but overrides level construction, so every element of the raw levels
 * array becomes a TimeTowerLevelDef in source order.
 */
namespace lanvetor.rambo.defData
{
	public class TeslaTowerDef : TowerDef
	{
		public TeslaTowerDef(object value): base(value)
		{
		}

		protected override MapItemLevelDef[] _init_levels(object value)
		{
			// Array mapping
			haxe.root.Array valueArray23 = (haxe.root.Array)value;
			int lenArray23 = valueArray23.length;
			TimeTowerLevelDef[] outputArray23 = new TimeTowerLevelDef[lenArray23];
			while (lenArray23-- > 0)
			{
				outputArray23[lenArray23] = new TimeTowerLevelDef(valueArray23.__get(lenArray23));
			}
			return outputArray23;
		}
	}
}
