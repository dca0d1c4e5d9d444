/*
 * Defines a map item whose _init_levels override builds a TrainingGroundLevelDef for each element
 * of the raw levels array. It fills from the last index, so order is preserved.
 */
namespace lanvetor.rambo.defData
{
	public class TrainingGroundDef : MapItemDef
	{
		public TrainingGroundDef(object value): base(value)
		{
		}

		protected override MapItemLevelDef[] _init_levels(object value)
		{
			// Array mapping
			haxe.root.Array valueArray32 = (haxe.root.Array)value;
			int lenArray32 = valueArray32.length;
			TrainingGroundLevelDef[] outputArray32 = new TrainingGroundLevelDef[lenArray32];
			while (lenArray32-- > 0)
			{
				outputArray32[lenArray32] = new TrainingGroundLevelDef(valueArray32.__get(lenArray32));
			}
			return outputArray32;
		}
	}
}
