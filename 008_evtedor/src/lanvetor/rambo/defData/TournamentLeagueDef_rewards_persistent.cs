/*
 * Reads league-wide persistent data: an optional string-to-int dictionary named battleRewardBonus
 * and an optional description string. Both are left null when their fields are absent.
 */
using System.Collections.Generic;


namespace lanvetor.rambo.defData
{
	public class TournamentLeagueDef_rewards_persistent
	{
		protected Dictionary<string, int> _battleRewardBonus;
		protected string _chestRewardBoostDesc;

		public TournamentLeagueDef_rewards_persistent(object value)
		{
			if (haxe.root.Reflect.hasField(value, "battleRewardBonus"))
			{
				// Structure (Object) mapping to Dictionary<K, V>
				object valueObject13 = haxe.lang.Runtime.getField(value, "battleRewardBonus", 1513608792, true);
				Dictionary<string, int> outputObject13 = new Dictionary<string, int>();
				int indexObject13 = 0;
				haxe.root.Array fieldsObject13 = haxe.root.Reflect.fields(valueObject13);
				while (indexObject13 < fieldsObject13.length)
				{
					string fieldObject13 = haxe.lang.Runtime.toString(fieldsObject13.__get(indexObject13));
					indexObject13++;
					outputObject13.Add(fieldObject13, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(valueObject13, fieldObject13)));
				}
				// A present but empty object gives an empty dictionary. This differs from the null
				// that is left when the field is absent.
				_battleRewardBonus = outputObject13;
			}
			if (haxe.root.Reflect.hasField(value, "chestRewardBoostDesc"))
			{
				_chestRewardBoostDesc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "chestRewardBoostDesc", 64225252, true));
			}
		}
		public string chestRewardBoostDesc
		{
			get
			{
				return _get_chestRewardBoostDesc();
			}
		}

		public Dictionary<string, int> battleRewardBonus
		{
			get
			{
				return _get_battleRewardBonus();
			}
		}

		protected Dictionary<string, int> _get_battleRewardBonus()
		{
			return _battleRewardBonus;
		}

		protected string _get_chestRewardBoostDesc()
		{
			return _chestRewardBoostDesc;
		}
	}
}
