/*
 * Defines a map item whose _init_levels override turns the raw levels array into
 * TrainingCampLevelDef entries. The count-down copy loop keeps them in source order.
 */
namespace lanvetor.rambo.defData
{
	public class TrainingCampDef : MapItemDef
	{
		public TrainingCampDef(object value): base(value)
		{
		}

		protected override MapItemLevelDef[] _init_levels(object value)
		{
			// Array mapping
			haxe.root.Array valueArray17 = (haxe.root.Array)value;
			int lenArray17 = valueArray17.length;
			TrainingCampLevelDef[] outputArray17 = new TrainingCampLevelDef[lenArray17];
			while (lenArray17-- > 0)
			{
				outputArray17[lenArray17] = new TrainingCampLevelDef(valueArray17.__get(lenArray17));
			}
			return outputArray17;
		}
	}
}
