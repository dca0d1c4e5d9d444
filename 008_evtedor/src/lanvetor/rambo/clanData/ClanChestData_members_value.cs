/*
 * Holds one member's share of the clan chest: the points the member brought and the reward state.
 * The constructor copies only the keys present in the source object, so a missing key leaves 0 or
 * null. Later updates arrive through Dispatch as a stack of field names, and each accepted update
 * writes the field before its change event fires.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// A member's part of the clan chest: the points the member brought and the state of the member's
	/// reward ("available" once it can be taken).
	/// </summary>
	public class ClanChestData_members_value : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanChestData_members_value(object value)
		{
			// Each key is optional. The hasField guard means a missing key keeps the default
			// instead of being read.
			if (global::haxe.root.Reflect.hasField(value, "points"))
			{
				this._points = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "points", 1999508003, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				this._reward = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
		}
		
		public event global::System.Action<int> pointsChanged;
		public int points { get { return this._get_points(); } }
		protected int _get_points() { return this._points; }
		
		public event global::System.Action<string> rewardChanged;
		public string reward { get { return this._get_reward(); } }
		protected string _get_reward() { return this._reward; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// tmp is true when names remain below the popped one. Neither field here holds
			// anything nested, so in that case both cases throw.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "points":
				{
					if (!tmp)
					{
						this._points = global::haxe.lang.Runtime.toInt(value);
						if (this.pointsChanged != null)
						{
							this.pointsChanged(this._points);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: points");
					}
				}
				break;
				case "reward":
				{
					if (!tmp)
					{
						this._reward = global::haxe.lang.Runtime.toString(value);
						if (this.rewardChanged != null)
						{
							this.rewardChanged(this._reward);
						}
					}
					else
					{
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
		
		protected int _points;
		protected string _reward;
	}
}
