/*
 * Holds an inbox reward definition and a nullable collected flag, filled from a dynamic object and
 * later updated through Dispatch. A one-name path replaces a field and raises its event. A longer
 * path under reward is passed to the reward object's own Dispatch, while collected accepts no
 * deeper path.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A reward attached to an inbox message.
	/// </summary>
	public class InboxReward : global::lanvetor.rambo.gameData.IDispatcher
	{
		public InboxReward(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				this._reward = new global::lanvetor.rambo.defData.CommonRewardDef(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "collected"))
			{
				// A collected key that is present but null stays null rather than becoming false,
				// so null, false and true remain three distinct states.
				this._collected = ( (global::haxe.lang.Runtime.getField(value, "collected", 51723401, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "collected", 51723401, true))) );
			}
			
		}
		
		public event global::System.Action<global::lanvetor.rambo.defData.CommonRewardDef> rewardChanged;
		public global::lanvetor.rambo.defData.CommonRewardDef reward { get { return this._get_reward(); } }
		protected global::lanvetor.rambo.defData.CommonRewardDef _get_reward() { return this._reward; }
		
		public event global::System.Action<bool?> collectedChanged;
		public bool? collected { get { return this._get_collected(); } }
		protected bool? _get_collected() { return this._collected; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "reward":
				{
					if (!tmp)
					{
						// A null value clears the reward; any other value builds a new
						// CommonRewardDef. Listeners therefore receive a new instance, not the old
						// one modified.
						this._reward = ( (value == default(object)) ? null : new global::lanvetor.rambo.defData.CommonRewardDef(value) );
						if (this.rewardChanged != null)
						{
							this.rewardChanged(this._reward);
						}
					}
					else
					{
						// The stack still holds the rest of the path, so the reward object
						// consumes it starting from the next name down.
						this.reward.Dispatch(path, value);
					}
				}
				break;
				case "collected":
				{
					if (!tmp)
					{
						this._collected = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.collectedChanged != null)
						{
							this.collectedChanged(this._collected);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: collected");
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
		
		protected global::lanvetor.rambo.defData.CommonRewardDef _reward;
		protected bool? _collected;
	}
}
