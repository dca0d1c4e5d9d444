/*
 * Tracks one quest's progress toward a count, along with its reward object, an optional reputation
 * reward and two optional flags. It is filled from a loosely typed object and then kept current by
 * path-based change dispatch. Each field is read only when present, so missing ones keep their C#
 * defaults: null for strings, reward and nullable values, and zero for the counts. Dispatch sets
 * leaf fields from a one-name path and raises the matching event. Only reward accepts a longer
 * path, which it passes down to the nested MissionQuestRewardState.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A quest of a mission stage: its def, the reward it gives and its reputation reward.
	/// </summary>
	public class MissionQuestState : global::lanvetor.rambo.gameData.IDispatcher
	{
		public MissionQuestState(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "defId"))
			{
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "count"))
			{
				this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "requiredCount"))
			{
				this._requiredCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "requiredCount", 52939504, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				// The nested reward is built here from the raw sub-object. Later changes below it
				// arrive through its own Dispatch instead of rebuilding it.
				this._reward = new global::lanvetor.rambo.gameData.MissionQuestRewardState(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "reputationReward"))
			{
				// A null source value keeps the nullable empty, so "no reputation reward" stays
				// distinct from a reward of 0. The field is read twice, once to test it and once
				// to convert it.
				this._reputationReward = ( (global::haxe.lang.Runtime.getField(value, "reputationReward", 940830856, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "reputationReward", 940830856, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "endBlock"))
			{
				this._endBlock = ( (global::haxe.lang.Runtime.getField(value, "endBlock", 855246706, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "endBlock", 855246706, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rewardReceived"))
			{
				this._rewardReceived = ( (global::haxe.lang.Runtime.getField(value, "rewardReceived", 1586013104, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "rewardReceived", 1586013104, true))) );
			}
			
		}
		
		public event global::System.Action<string> defIdChanged;
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public event global::System.Action<int> countChanged;
		public int count { get { return this._get_count(); } }
		protected int _get_count() { return this._count; }
		
		public event global::System.Action<int> requiredCountChanged;
		public int requiredCount { get { return this._get_requiredCount(); } }
		protected int _get_requiredCount() { return this._requiredCount; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.MissionQuestRewardState> rewardChanged;
		public global::lanvetor.rambo.gameData.MissionQuestRewardState reward { get { return this._get_reward(); } }
		protected global::lanvetor.rambo.gameData.MissionQuestRewardState _get_reward() { return this._reward; }
		
		public event global::System.Action<int?> reputationRewardChanged;
		public int? reputationReward { get { return this._get_reputationReward(); } }
		protected int? _get_reputationReward() { return this._reputationReward; }
		
		public event global::System.Action<bool?> endBlockChanged;
		public bool? endBlock { get { return this._get_endBlock(); } }
		protected bool? _get_endBlock() { return this._endBlock; }
		
		public event global::System.Action<bool?> rewardReceivedChanged;
		public bool? rewardReceived { get { return this._get_rewardReceived(); } }
		protected bool? _get_rewardReceived() { return this._rewardReceived; }
		
		/// <summary>
		/// Pops the top path name and checks whether more names lie below it. With none left, the
		/// named field is replaced and its event fires with the new value, even when that value
		/// equals the old one. With more left, every field except reward throws, since the others
		/// have no inner parts.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "defId":
				{
					if (!tmp)
					{
						this._defId = global::haxe.lang.Runtime.toString(value);
						if (this.defIdChanged != null)
						{
							this.defIdChanged(this._defId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
				}
				break;
				case "count":
				{
					if (!tmp)
					{
						// count and requiredCount are plain ints that nothing here compares.
						// Progress such as 3 of 5 is left to listeners of countChanged.
						this._count = global::haxe.lang.Runtime.toInt(value);
						if (this.countChanged != null)
						{
							this.countChanged(this._count);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: count");
					}
				}
				break;
				case "requiredCount":
				{
					if (!tmp)
					{
						this._requiredCount = global::haxe.lang.Runtime.toInt(value);
						if (this.requiredCountChanged != null)
						{
							this.requiredCountChanged(this._requiredCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: requiredCount");
					}
				}
				break;
				case "reward":
				{
					if (!tmp)
					{
						// A null value clears the reward instead of building an empty one, and
						// rewardChanged then carries null.
						this._reward = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.MissionQuestRewardState(value) );
						if (this.rewardChanged != null)
						{
							this.rewardChanged(this._reward);
						}
					}
					else
					{
						// A nested path, such as a stack holding reward above one of its fields,
						// is forwarded with the rest of the stack. For this, reward must be
						// non-null, and the child's result is not checked.
						this.reward.Dispatch(path, value);
					}
				}
				break;
				case "reputationReward":
				{
					if (!tmp)
					{
						this._reputationReward = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.reputationRewardChanged != null)
						{
							this.reputationRewardChanged(this._reputationReward);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: reputationReward");
					}
				}
				break;
				case "endBlock":
				{
					if (!tmp)
					{
						// endBlock and rewardReceived have three states: null when cleared,
						// otherwise the converted bool.
						this._endBlock = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.endBlockChanged != null)
						{
							this.endBlockChanged(this._endBlock);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: endBlock");
					}
				}
				break;
				case "rewardReceived":
				{
					if (!tmp)
					{
						this._rewardReceived = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.rewardReceivedChanged != null)
						{
							this.rewardReceivedChanged(this._rewardReceived);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: rewardReceived");
					}
				}
				break;
				default:
				{
					// Putting the name back restores the stack, so a caller that receives false
					// sees the same path it passed in.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _defId;
		protected int _count;
		protected int _requiredCount;
		protected global::lanvetor.rambo.gameData.MissionQuestRewardState _reward;
		protected int? _reputationReward;
		protected bool? _endBlock;
		protected bool? _rewardReceived;
	}
}
