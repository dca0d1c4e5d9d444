/*
 * Holds one headhunting chest, with its points threshold and its rewards, and lets later change
 * messages update either value. Dispatch takes a path stack whose top is the field name. A bare
 * name replaces the value and raises the matching event, while a longer rewards path is forwarded
 * to the rewards object.
 */
using System;
using System.Collections.Generic;
namespace lanvetor.rambo.defData
{
	public class ClanHeadhuntingChestDef : global::lanvetor.rambo.gameData.IDispatcher
	{
		public int points
		{
			get
			{
				return _get_points();
			}
		}
		public lanvetor.rambo.defData.CommonRewardDef rewards
		{
			get
			{
				return _get_rewards();
			}
		}
		public event System.Action<lanvetor.rambo.defData.CommonRewardDef> rewardsChanged;
		public event System.Action<int> pointsChanged;
		/// <summary>
		/// Builds rewards through ChildClassFactory by type name. No events fire during
		/// construction.
		/// </summary>
		public ClanHeadhuntingChestDef(object value)
		{
			_points = ((int)(haxe.lang.Runtime.getField_f(value, "points", 1999508003, true)));
			_rewards = ((lanvetor.rambo.defData.CommonRewardDef)(ChildClassFactory.create<object>("lanvetor.rambo.defData.CommonRewardDef", haxe.lang.Runtime.getField(value, "rewards", 733865508, true))));
		}
		
		protected int _points;
		protected int _get_points()
		{
			return this._points;
		}
		protected lanvetor.rambo.defData.CommonRewardDef _rewards;
		protected lanvetor.rambo.defData.CommonRewardDef _get_rewards()
		{
			return this._rewards;
		}
		
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			// Pop throws InvalidOperationException on an empty stack, so callers must pass at
			// least one key.
			string key = path.Pop();
			bool hasMore = path.Count > 0;
			switch (key)
			{
				case "points":
				{
					if (! hasMore)
					{
						this._points = haxe.lang.Runtime.toInt(value);
						if (this.pointsChanged != null)
						{
							this.pointsChanged(this._points);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: points");
					}
					break;
				}
				
				
				case "rewards":
				{
					if (! hasMore)
					{
						this._rewards = ((lanvetor.rambo.defData.CommonRewardDef)(ChildClassFactory.create<object>("lanvetor.rambo.defData.CommonRewardDef", value)));
						if (this.rewardsChanged != null)
						{
							this.rewardsChanged(this._rewards);
						}
					}
					else
					{
						// The rest of the path goes to the current rewards object. Its result is
						// not checked, and this method still returns true.
						this.rewards.Dispatch(path, value);
					}
					break;
				}
				
				
				default:
				{
					// The key is pushed back so that the caller sees the stack unchanged after a
					// false result.
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
