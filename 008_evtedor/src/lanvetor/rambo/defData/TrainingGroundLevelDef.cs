/*
 * Adds a required integer capacity to the fields of MapItemLevelDef. The double that is read is
 * truncated, so 10.8 becomes 10.
 */
namespace lanvetor.rambo.defData
{
	public class TrainingGroundLevelDef : MapItemLevelDef
	{
		protected int _capacity;

		public TrainingGroundLevelDef(object value): base(value)
		{
			_capacity = (int)(haxe.lang.Runtime.getField_f(value, "capacity", 1136329018, true));
		}
		public int capacity
		{
			get
			{
				return _get_capacity();
			}
		}

		protected int _get_capacity()
		{
			return _capacity;
		}
	}
}
