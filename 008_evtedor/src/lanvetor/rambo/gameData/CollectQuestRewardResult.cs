/*
 * Holds what collecting a quest reward gave as an untyped object. It is set from the source key
 * when present and replaced whole by Dispatch.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// What collecting a quest reward gave.
	/// </summary>
	public class CollectQuestRewardResult : global::lanvetor.rambo.gameData.IDispatcher
	{
		public CollectQuestRewardResult(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				// The value is stored raw, with no conversion, so readers must interpret its shape
				// themselves.
				this._reward = global::haxe.lang.Runtime.getField(value, "reward", 186260335, true);
			}
			
		}
		
		public event global::System.Action<object> rewardChanged;
		public object reward { get { return this._get_reward(); } }
		protected object _get_reward() { return this._reward; }
		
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
						this._reward = value;
						if (this.rewardChanged != null)
						{
							this.rewardChanged(this._reward);
						}
					}
					else
					{
						// An untyped value has no Dispatch of its own, so any deeper path throws.
						throw new global::System.Exception("Invalid change dispatch: reward");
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
		
		protected object _reward;
	}
}
