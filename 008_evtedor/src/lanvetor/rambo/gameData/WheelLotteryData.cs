/*
 * Keeps the wheel lottery state: a star count and an array of ChestRewardCategory entries, both
 * optional when read from the dynamic input object. Dispatch replaces either field whole and
 * raises its Changed event afterwards. Neither field accepts a longer path. An unknown name is
 * pushed back, so the caller gets false with the stack unchanged.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The wheel lottery: the stars collected and the reward categories on the wheel.
	/// </summary>
	public class WheelLotteryData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public WheelLotteryData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "starsCount"))
			{
				// A missing starsCount stays 0.
				this._starsCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "starsCount", 2015406, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rewardCategorys"))
			{
				// Each element becomes a new ChestRewardCategory through its object constructor. A
				// missing key leaves the array null rather than empty.
				this._rewardCategorys = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ChestRewardCategory>(global::haxe.lang.Runtime.getField(value, "rewardCategorys", 799068742, true), (v) => new global::lanvetor.rambo.defData.ChestRewardCategory(v));
			}
			
		}
		
		public event global::System.Action<int> starsCountChanged;
		public int starsCount { get { return this._get_starsCount(); } }
		protected int _get_starsCount() { return this._starsCount; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.ChestRewardCategory[]> rewardCategorysChanged;
		public global::lanvetor.rambo.defData.ChestRewardCategory[] rewardCategorys { get { return this._get_rewardCategorys(); } }
		protected global::lanvetor.rambo.defData.ChestRewardCategory[] _get_rewardCategorys() { return this._rewardCategorys; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "starsCount":
				{
					if (!tmp)
					{
						// The new count replaces the old one outright. Nothing here adds to or
						// checks the previous value, so each dispatch must carry the full count.
						this._starsCount = global::haxe.lang.Runtime.toInt(value);
						if (this.starsCountChanged != null)
						{
							this.starsCountChanged(this._starsCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: starsCount");
					}
				}
				break;
				case "rewardCategorys":
				{
					if (!tmp)
					{
						// A null value clears the array to null, so rewardCategorysChanged can
						// pass null. Otherwise every category object is rebuilt from the new
						// value.
						this._rewardCategorys = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ChestRewardCategory>(value, (v) => new global::lanvetor.rambo.defData.ChestRewardCategory(v)) );
						if (this.rewardCategorysChanged != null)
						{
							this.rewardCategorysChanged(this._rewardCategorys);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: rewardCategorys");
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
		
		protected int _starsCount;
		protected global::lanvetor.rambo.defData.ChestRewardCategory[] _rewardCategorys;
	}
}
