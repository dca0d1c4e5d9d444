/*
 * Holds the reward data of a video ad: a dictionary of bonus amounts keyed by string and an array
 * of PrizeReward objects, both optional at construction. Dispatch either replaces one of them and
 * raises its Changed event, or, for a longer path under adRewardBonus, forwards the rest of the
 * path to the dictionary so that single entries change in place. The prize array has no such
 * forwarding and can only be swapped as a whole.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The rewards of the current rewarded video: the bonus resources of an ad and the prizes drawn for it.
	/// </summary>
	public class VideoAdsRewards : global::lanvetor.rambo.gameData.IDispatcher
	{
		public VideoAdsRewards(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "adRewardBonus"))
			{
				// The key is used as given and each value is converted with Runtime.toInt before
				// it is stored.
				this._adRewardBonus = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (x) => global::haxe.lang.Runtime.toInt(x), global::haxe.lang.Runtime.getField(value, "adRewardBonus", 1175380109, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "preprocessedPrizes"))
			{
				this._preprocessedPrizes = global::lanvetor.DataConvert.array<global::lanvetor.rambo.prizeReward.PrizeReward>(global::haxe.lang.Runtime.getField(value, "preprocessedPrizes", 771630092, true), (x) => new global::lanvetor.rambo.prizeReward.PrizeReward(x));
			}
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> adRewardBonusChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> adRewardBonus { get { return this._get_adRewardBonus(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_adRewardBonus() { return this._adRewardBonus; }
		
		public event global::System.Action<global::lanvetor.rambo.prizeReward.PrizeReward[]> preprocessedPrizesChanged;
		public global::lanvetor.rambo.prizeReward.PrizeReward[] preprocessedPrizes { get { return this._get_preprocessedPrizes(); } }
		protected global::lanvetor.rambo.prizeReward.PrizeReward[] _get_preprocessedPrizes() { return this._preprocessedPrizes; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "adRewardBonus":
				{
					if (!tmp)
					{
						// After a null replacement the field stays null until a non-null object is
						// dispatched to it. The forwarding branch below always works on whatever
						// instance the field holds at that moment.
						this._adRewardBonus = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (x) => global::haxe.lang.Runtime.toInt(x), value) );
						if (this.adRewardBonusChanged != null)
						{
							this.adRewardBonusChanged(this._adRewardBonus);
						}
					}
					else
					{
						// The dictionary's own Dispatch handles the remaining names.
						// adRewardBonusChanged does not fire here, because the field still holds
						// the same instance.
						this.adRewardBonus.Dispatch(path, value);
					}
				}
				break;
				case "preprocessedPrizes":
				{
					if (!tmp)
					{
						// Each element is wrapped in a new PrizeReward, so handlers of
						// preprocessedPrizesChanged get newly built objects rather than the
						// previous ones.
						this._preprocessedPrizes = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.prizeReward.PrizeReward>(value, (x) => new global::lanvetor.rambo.prizeReward.PrizeReward(x)) );
						if (this.preprocessedPrizesChanged != null)
						{
							this.preprocessedPrizesChanged(this._preprocessedPrizes);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: preprocessedPrizes");
					}
				}
				break;
				default:
				{
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _adRewardBonus;
		protected global::lanvetor.rambo.prizeReward.PrizeReward[] _preprocessedPrizes;
	}
}
