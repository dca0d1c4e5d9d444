/*
 * Represents one league: a required name plus a rewards object, whose optional and required parts
 * are parsed by TournamentLeagueDef_rewards.
 */
namespace lanvetor.rambo.defData
{
	public class TournamentLeagueDef
	{
		protected string _name;
		protected TournamentLeagueDef_rewards _rewards;

		public TournamentLeagueDef(object value)
		{
			_name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			// The rewards field is read without a presence check, and its value is handed on
			// unchanged.
			_rewards = new TournamentLeagueDef_rewards(haxe.lang.Runtime.getField(value, "rewards", 733865508, true));
		}
		public TournamentLeagueDef_rewards rewards
		{
			get
			{
				return _get_rewards();
			}
		}
		public string name
		{
			get
			{
				return _get_name();
			}
		}

		protected string _get_name()
		{
			return _name;
		}

		protected TournamentLeagueDef_rewards _get_rewards()
		{
			return _rewards;
		}
	}
}
