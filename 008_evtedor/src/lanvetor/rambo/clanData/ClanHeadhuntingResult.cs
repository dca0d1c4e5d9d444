/*
 * Holds how headhunting ended for the clan, its place and a reward definition, built from a
 * loosely typed object and updated field by field through Dispatch. Neither field accepts a deeper
 * path. reward is wrapped as a HeadhuntingRewardDef, but a change below it throws instead of being
 * passed on.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// How clan headhunting ended for the clan: its place (from 0) and the reward it won.
	/// </summary>
	public class ClanHeadhuntingResult : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanHeadhuntingResult(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "place"))
			{
				this._place = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "place", 1150153927, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				// A present key with a null value gives a null reward, so callers must allow
				// reward to be null even when the key was sent.
				this._reward = ( (global::haxe.lang.Runtime.getField(value, "reward", 186260335, true) == default(object)) ? null : new global::lanvetor.rambo.defData.HeadhuntingRewardDef(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true)) );
			}
			
		}
		
		public event global::System.Action<int> placeChanged;
		public int place { get { return this._get_place(); } }
		protected int _get_place() { return this._place; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.HeadhuntingRewardDef> rewardChanged;
		public global::lanvetor.rambo.defData.HeadhuntingRewardDef reward { get { return this._get_reward(); } }
		protected global::lanvetor.rambo.defData.HeadhuntingRewardDef _get_reward() { return this._reward; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "place":
				{
					if (!tmp)
					{
						this._place = global::haxe.lang.Runtime.toInt(value);
						if (this.placeChanged != null)
						{
							this.placeChanged(this._place);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: place");
					}
				}
				break;
				case "reward":
				{
					if (!tmp)
					{
						// A new reward object replaces the old one, and rewardChanged receives the
						// new instance or null.
						this._reward = ( (value == default(object)) ? null : new global::lanvetor.rambo.defData.HeadhuntingRewardDef(value) );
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
					// An unknown name is restored to the stack and false is returned, which leaves
					// the path intact for the caller.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int _place;
		protected global::lanvetor.rambo.defData.HeadhuntingRewardDef _reward;
	}
}
