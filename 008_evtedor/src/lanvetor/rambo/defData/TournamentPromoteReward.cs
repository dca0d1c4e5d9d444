/*
 * Describes one reward: an optional chest id string and an optional integer named real. Either one
 * may be missing.
 */
namespace lanvetor.rambo.defData
{
	public class TournamentPromoteReward
	{
		protected string _chestId;
		protected int? _real;

		public TournamentPromoteReward(object value)
		{
			if (haxe.root.Reflect.hasField(value, "chestId"))
			{
				_chestId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "chestId", 499046652, true));
			}
			if (haxe.root.Reflect.hasField(value, "real"))
			{
				// real is a nullable int, so a missing field stays null and remains distinct from
				// an explicit 0.
				_real = new int?(haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "real", 1269255006, true)));
			}
		}
		public int? real
		{
			get
			{
				return _get_real();
			}
		}

		public string chestId
		{
			get
			{
				return _get_chestId();
			}
		}

		protected string _get_chestId()
		{
			return _chestId;
		}

		protected int? _get_real()
		{
			return _real;
		}
	}
}
