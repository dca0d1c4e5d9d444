/*
 * Groups the rewards of one league: four optional TournamentPromoteReward slots (firstPromote,
 * promote, relegate, stay) and a required persistent block. An absent slot leaves its property
 * null, so readers must check before use.
 */
namespace lanvetor.rambo.defData
{
	public class TournamentLeagueDef_rewards
	{
		protected TournamentPromoteReward _firstPromote;
		protected TournamentLeagueDef_rewards_persistent _persistent;
		protected TournamentPromoteReward _promote;
		protected TournamentPromoteReward _relegate;
		protected TournamentPromoteReward _stay;

		public TournamentLeagueDef_rewards(object value)
		{
			// Each optional reward is created only when its field exists. A present but empty
			// object still yields a reward whose chestId and real are both null.
			if (haxe.root.Reflect.hasField(value, "firstPromote"))
			{
				_firstPromote = new TournamentPromoteReward(haxe.lang.Runtime.getField(value, "firstPromote", 557216176, true));
			}
			// Unlike the four reward slots, persistent is read without a presence check. Each of
			// its own fields is optional.
			_persistent = new TournamentLeagueDef_rewards_persistent(haxe.lang.Runtime.getField(value, "persistent", 2146788951, true));
			if (haxe.root.Reflect.hasField(value, "promote"))
			{
				_promote = new TournamentPromoteReward(haxe.lang.Runtime.getField(value, "promote", 2012109824, true));
			}
			if (haxe.root.Reflect.hasField(value, "relegate"))
			{
				_relegate = new TournamentPromoteReward(haxe.lang.Runtime.getField(value, "relegate", 2060530935, true));
			}
			if (haxe.root.Reflect.hasField(value, "stay"))
			{
				_stay = new TournamentPromoteReward(haxe.lang.Runtime.getField(value, "stay", 1281090521, true));
			}
		}

		public TournamentPromoteReward stay
		{
			get
			{
				return _get_stay();
			}
		}

		public TournamentPromoteReward relegate
		{
			get
			{
				return _get_relegate();
			}
		}

		public TournamentPromoteReward promote
		{
			get
			{
				return _get_promote();
			}
		}

		public TournamentLeagueDef_rewards_persistent persistent
		{
			get
			{
				return _get_persistent();
			}
		}

		public TournamentPromoteReward firstPromote
		{
			get
			{
				return _get_firstPromote();
			}
		}

		protected TournamentPromoteReward _get_firstPromote()
		{
			return _firstPromote;
		}

		protected TournamentLeagueDef_rewards_persistent _get_persistent()
		{
			return _persistent;
		}

		protected TournamentPromoteReward _get_promote()
		{
			return _promote;
		}

		protected TournamentPromoteReward _get_relegate()
		{
			return _relegate;
		}

		protected TournamentPromoteReward _get_stay()
		{
			return _stay;
		}
	}
}
