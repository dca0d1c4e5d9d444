/*
 * Parses one donation level from a raw object: an integer exp, two string-keyed maps of
 * per-resource values, and an optional list of rewards. The maps are built by listing the raw
 * object's field names with Reflect.fields and converting each value, limits to int and exchange
 * rates to double. Rewards are read only when the raw object has that field, and each element is
 * handed to ClanDonateLevelRewardDef.
 */
using System;
namespace lanvetor.rambo.defData
{
	public class ClanDonateLevelDef
	{
		public int exp
		{
			get
			{
				return _get_exp();
			}
		}
		public System.Collections.Generic.Dictionary<string, int> limitResources
		{
			get
			{
				return _get_limitResources();
			}
		}
		public System.Collections.Generic.Dictionary<string, double> resourceToExpExchange
		{
			get
			{
				return _get_resourceToExpExchange();
			}
		}
		/// <summary>
		/// Null when the raw object had no rewards field, because the constructor then never
		/// assigns _rewards; callers must check for null before indexing.
		/// </summary>
		public lanvetor.rambo.defData.ClanDonateLevelRewardDef[] rewards
		{
			get
			{
				return _get_rewards();
			}
		}
		public ClanDonateLevelDef(object value)
		{
			// The cast drops any fraction, so a raw 150.8 becomes 150.
			_exp = ((int)(haxe.lang.Runtime.getField_f(value, "exp", 5049501, true)));
			object limitRaw = haxe.lang.Runtime.getField(value, "limitResources", 336615722, true);
			System.Collections.Generic.Dictionary<string, int> limitResult = new System.Collections.Generic.Dictionary<string, int>();
			int limitIndex = 0;
			haxe.root.Array limitKeys = haxe.root.Reflect.fields(limitRaw);
			while ((limitIndex < limitKeys.length))
			{
				string limitKey = haxe.lang.Runtime.toString(limitKeys.__get(limitIndex));
				limitIndex++;
				limitResult.Add(limitKey, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(limitRaw, limitKey)));
			}
			_limitResources = limitResult;
			// Values stay doubles here, unlike limitResources, so a rate such as 0.5 is kept as
			// 0.5 rather than truncated to 0.
			object exchangeRaw = haxe.lang.Runtime.getField(value, "resourceToExpExchange", 1754069111, true);
			System.Collections.Generic.Dictionary<string, double> exchangeResult = new System.Collections.Generic.Dictionary<string, double>();
			int exchangeIndex = 0;
			haxe.root.Array exchangeKeys = haxe.root.Reflect.fields(exchangeRaw);
			while ((exchangeIndex < exchangeKeys.length))
			{
				string exchangeKey = haxe.lang.Runtime.toString(exchangeKeys.__get(exchangeIndex));
				exchangeIndex++;
				exchangeResult.Add(exchangeKey, haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(exchangeRaw, exchangeKey)));
			}
			_resourceToExpExchange = exchangeResult;
			// Presence is checked first, so an absent rewards entry leaves _rewards null instead
			// of reaching the array cast; an empty list gives an empty array.
			if (haxe.root.Reflect.hasField(value, "rewards"))
			{
				haxe.root.Array rewardsRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "rewards", 733865508, true)));
				int rewardsIndex = rewardsRaw.length;
				lanvetor.rambo.defData.ClanDonateLevelRewardDef[] rewardsResult = new lanvetor.rambo.defData.ClanDonateLevelRewardDef[rewardsIndex];
				while (((rewardsIndex--) > 0))
				{
					rewardsResult[rewardsIndex] = new lanvetor.rambo.defData.ClanDonateLevelRewardDef(rewardsRaw.__get(rewardsIndex));
				}
				_rewards = rewardsResult;
			}
		}
		protected int _exp;
		protected int _get_exp()
		{
			return this._exp;
		}
		protected System.Collections.Generic.Dictionary<string, int> _limitResources;
		protected System.Collections.Generic.Dictionary<string, int> _get_limitResources()
		{
			return this._limitResources;
		}
		protected System.Collections.Generic.Dictionary<string, double> _resourceToExpExchange;
		protected System.Collections.Generic.Dictionary<string, double> _get_resourceToExpExchange()
		{
			return this._resourceToExpExchange;
		}
		protected lanvetor.rambo.defData.ClanDonateLevelRewardDef[] _rewards;
		protected lanvetor.rambo.defData.ClanDonateLevelRewardDef[] _get_rewards()
		{
			return this._rewards;
		}
	}
}
