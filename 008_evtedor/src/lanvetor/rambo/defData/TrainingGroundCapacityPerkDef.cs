/*
 * Accepts a source object but reads nothing from it and stores nothing.
 */
namespace lanvetor.rambo.defData
{
	public class TrainingGroundCapacityPerkDef
	{
		public TrainingGroundCapacityPerkDef(object value)
		{
		}
	}
}
