/*
 * Level entry with no fields beyond those parsed by MapItemLevelDef.
 */
namespace lanvetor.rambo.defData
{
	public class TrainingCampLevelDef : MapItemLevelDef
	{
		public TrainingCampLevelDef(object value): base(value)
		{
		}
	}
}
