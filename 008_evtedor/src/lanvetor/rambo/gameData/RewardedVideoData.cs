/*
 * Keeps the rewarded video state: the ad running now and its start time, its rewards as a nested
 * VideoAdsRewards, per-offer view counts and spawn times as keyed dictionaries, and the last
 * battle type, the last battle reward and the prizes ready to claim. Every field is optional in
 * the source. In Dispatch, a name with nothing after it replaces the whole field and raises its
 * Changed event. A name followed by more segments is forwarded to the rewards object or to one of
 * the two dictionaries. Every other field throws on a deeper path.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Rewarded videos: the ad shown now, its rewards and how often offers were viewed.
	/// </summary>
	public class RewardedVideoData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public RewardedVideoData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "currentAdContentId"))
			{
				this._currentAdContentId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "currentAdContentId", 455903320, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "currentAdStartTime"))
			{
				// Present but null gives null, so a null start time can mean the field was absent
				// or was sent as null.
				this._currentAdStartTime = ( (global::haxe.lang.Runtime.getField(value, "currentAdStartTime", 280789107, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "currentAdStartTime", 280789107, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "currentRewards"))
			{
				// The nested VideoAdsRewards reads its own fields from the object under
				// currentRewards. When that field is absent, _currentRewards stays null.
				this._currentRewards = new global::lanvetor.rambo.gameData.VideoAdsRewards(global::haxe.lang.Runtime.getField(value, "currentRewards", 961698539, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "videoOffersViewCounts"))
			{
				// Keys are kept as given and values are converted with toInt. Dispatch passes the
				// same two converters when the whole dictionary is replaced, so both paths build
				// it the same way.
				this._videoOffersViewCounts = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "videoOffersViewCounts", 4784603, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "videoOfferSpawnTimes"))
			{
				this._videoOfferSpawnTimes = new global::lanvetor.DispatchingDictionary<string, double, double?>((k) => k, (v) => global::haxe.lang.Runtime.toDouble(v), global::haxe.lang.Runtime.getField(value, "videoOfferSpawnTimes", 1708578316, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastBattleType"))
			{
				this._lastBattleType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "lastBattleType", 1308390920, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastBattleReward"))
			{
				// lastBattleReward and preprocessedPrizesReadyForClaim are kept as the raw source
				// objects without conversion, so readers must interpret them themselves.
				this._lastBattleReward = global::haxe.lang.Runtime.getField(value, "lastBattleReward", 1383042621, true);
			}
			
			if (global::haxe.root.Reflect.hasField(value, "preprocessedPrizesReadyForClaim"))
			{
				this._preprocessedPrizesReadyForClaim = global::haxe.lang.Runtime.getField(value, "preprocessedPrizesReadyForClaim", 1955627914, true);
			}
			
		}
		
		public event global::System.Action<string> currentAdContentIdChanged;
		public string currentAdContentId { get { return this._get_currentAdContentId(); } }
		protected string _get_currentAdContentId() { return this._currentAdContentId; }
		
		public event global::System.Action<double?> currentAdStartTimeChanged;
		public double? currentAdStartTime { get { return this._get_currentAdStartTime(); } }
		protected double? _get_currentAdStartTime() { return this._currentAdStartTime; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.VideoAdsRewards> currentRewardsChanged;
		public global::lanvetor.rambo.gameData.VideoAdsRewards currentRewards { get { return this._get_currentRewards(); } }
		protected global::lanvetor.rambo.gameData.VideoAdsRewards _get_currentRewards() { return this._currentRewards; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> videoOffersViewCountsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> videoOffersViewCounts { get { return this._get_videoOffersViewCounts(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_videoOffersViewCounts() { return this._videoOffersViewCounts; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, double, double?>> videoOfferSpawnTimesChanged;
		public global::lanvetor.DispatchingDictionary<string, double, double?> videoOfferSpawnTimes { get { return this._get_videoOfferSpawnTimes(); } }
		protected global::lanvetor.DispatchingDictionary<string, double, double?> _get_videoOfferSpawnTimes() { return this._videoOfferSpawnTimes; }
		
		public event global::System.Action<string> lastBattleTypeChanged;
		public string lastBattleType { get { return this._get_lastBattleType(); } }
		protected string _get_lastBattleType() { return this._lastBattleType; }
		
		public event global::System.Action<object> lastBattleRewardChanged;
		public object lastBattleReward { get { return this._get_lastBattleReward(); } }
		protected object _get_lastBattleReward() { return this._lastBattleReward; }
		
		public event global::System.Action<object> preprocessedPrizesReadyForClaimChanged;
		public object preprocessedPrizesReadyForClaim { get { return this._get_preprocessedPrizesReadyForClaim(); } }
		protected object _get_preprocessedPrizesReadyForClaim() { return this._preprocessedPrizesReadyForClaim; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// Pops the top segment as the field name. tmp tells whether the update targets the
			// field itself or something inside it.
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "currentAdContentId":
				{
					if (!tmp)
					{
						this._currentAdContentId = global::haxe.lang.Runtime.toString(value);
						if (this.currentAdContentIdChanged != null)
						{
							this.currentAdContentIdChanged(this._currentAdContentId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: currentAdContentId");
					}
				}
				break;
				case "currentAdStartTime":
				{
					if (!tmp)
					{
						this._currentAdStartTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.currentAdStartTimeChanged != null)
						{
							this.currentAdStartTimeChanged(this._currentAdStartTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: currentAdStartTime");
					}
				}
				break;
				case "currentRewards":
				{
					if (!tmp)
					{
						// A null value sets the field to null; anything else builds a new
						// VideoAdsRewards. References to the previous object keep its old data,
						// and only currentRewardsChanged reports the new one.
						this._currentRewards = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.VideoAdsRewards(value) );
						if (this.currentRewardsChanged != null)
						{
							this.currentRewardsChanged(this._currentRewards);
						}
					}
					else
					{
						// With segments left, the rest of the path goes to the current rewards
						// object and currentRewardsChanged is not raised. For example, a stack
						// with currentRewards on top and one child name below pops currentRewards
						// and sees Count 1. It then hands the stack, now holding only the child
						// name, to currentRewards.Dispatch. This method returns true whatever the
						// nested call returns.
						this.currentRewards.Dispatch(path, value);
					}
				}
				break;
				case "videoOffersViewCounts":
				{
					if (!tmp)
					{
						this._videoOffersViewCounts = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.videoOffersViewCountsChanged != null)
						{
							this.videoOffersViewCountsChanged(this._videoOffersViewCounts);
						}
					}
					else
					{
						// Deeper updates go to the dictionary's own Dispatch with the remaining
						// segments. The dictionary is changed in place, without replacing it or
						// raising videoOffersViewCountsChanged.
						this.videoOffersViewCounts.Dispatch(path, value);
					}
				}
				break;
				case "videoOfferSpawnTimes":
				{
					if (!tmp)
					{
						this._videoOfferSpawnTimes = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, double, double?>((k) => k, (v) => global::haxe.lang.Runtime.toDouble(v), value) );
						if (this.videoOfferSpawnTimesChanged != null)
						{
							this.videoOfferSpawnTimesChanged(this._videoOfferSpawnTimes);
						}
					}
					else
					{
						this.videoOfferSpawnTimes.Dispatch(path, value);
					}
				}
				break;
				case "lastBattleType":
				{
					if (!tmp)
					{
						this._lastBattleType = global::haxe.lang.Runtime.toString(value);
						if (this.lastBattleTypeChanged != null)
						{
							this.lastBattleTypeChanged(this._lastBattleType);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: lastBattleType");
					}
				}
				break;
				case "lastBattleReward":
				{
					if (!tmp)
					{
						// Stored as given, with no null branch or conversion, the same as in the
						// constructor.
						this._lastBattleReward = value;
						if (this.lastBattleRewardChanged != null)
						{
							this.lastBattleRewardChanged(this._lastBattleReward);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: lastBattleReward");
					}
				}
				break;
				case "preprocessedPrizesReadyForClaim":
				{
					if (!tmp)
					{
						this._preprocessedPrizesReadyForClaim = value;
						if (this.preprocessedPrizesReadyForClaimChanged != null)
						{
							this.preprocessedPrizesReadyForClaimChanged(this._preprocessedPrizesReadyForClaim);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: preprocessedPrizesReadyForClaim");
					}
				}
				break;
				default:
				{
					path.Push(field);
					// Pushed back so the stack is unchanged when false is returned.
					return false;
				}
			}
			
			return true;
		}
		
		protected string _currentAdContentId;
		protected double? _currentAdStartTime;
		protected global::lanvetor.rambo.gameData.VideoAdsRewards _currentRewards;
		/// <summary>
		/// Replaced whole by Dispatch when the path ends at its name, and updated in place through
		/// its own Dispatch when the path goes deeper.
		/// </summary>
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _videoOffersViewCounts;
		protected global::lanvetor.DispatchingDictionary<string, double, double?> _videoOfferSpawnTimes;
		protected string _lastBattleType;
		protected object _lastBattleReward;
		protected object _preprocessedPrizesReadyForClaim;
	}
}
