/*
 * Describes one wheel lottery outcome: a required index, an optional OpenChestResult reward and an
 * optional sectorId, built from a dynamic object and then updated by Dispatch. Dispatch only
 * replaces whole fields and raises the matching Changed event afterwards. The reward is a nested
 * object, but paths into it are rejected, so changing any part of the reward means sending the
 * whole reward object.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The sector a wheel lottery stopped at and what it gave, in the shape of an opened chest.
	/// </summary>
	public class WheelLotteryChestResult : global::lanvetor.rambo.gameData.IDispatcher
	{
		public WheelLotteryChestResult(object value)
		{
			// index is the only field read without hasField, so the input must contain it.
			// getField_f returns a double, and the int cast drops any fraction toward zero.
			this._index = ((int) (global::haxe.lang.Runtime.getField_f(value, "index", 1041537810, true)) );
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				// reward stays null when the key is missing, so readers of the reward property
				// must allow null.
				this._reward = new global::lanvetor.rambo.gameData.OpenChestResult(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "sectorId"))
			{
				// A missing sectorId stays 0, the same as an explicit sector 0.
				this._sectorId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "sectorId", 1126600993, true));
			}
			
		}
		
		public event global::System.Action<int> indexChanged;
		public int index { get { return this._get_index(); } }
		protected int _get_index() { return this._index; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult> rewardChanged;
		public global::lanvetor.rambo.gameData.OpenChestResult reward { get { return this._get_reward(); } }
		protected global::lanvetor.rambo.gameData.OpenChestResult _get_reward() { return this._reward; }
		
		public event global::System.Action<int> sectorIdChanged;
		public int sectorId { get { return this._get_sectorId(); } }
		protected int _get_sectorId() { return this._sectorId; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "index":
				{
					if (!tmp)
					{
						this._index = global::haxe.lang.Runtime.toInt(value);
						if (this.indexChanged != null)
						{
							this.indexChanged(this._index);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: index");
					}
				}
				break;
				case "reward":
				{
					if (!tmp)
					{
						// A null value sets reward to null. Otherwise a new OpenChestResult is
						// built, and references held to the old instance no longer match the
						// field.
						this._reward = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.OpenChestResult(value) );
						if (this.rewardChanged != null)
						{
							this.rewardChanged(this._reward);
						}
					}
					else
					{
						// Unlike the product in SrTempProductData, the reward does not forward
						// deeper paths, so a longer path throws here.
						throw new global::System.Exception("Invalid change dispatch: reward");
					}
				}
				break;
				case "sectorId":
				{
					if (!tmp)
					{
						this._sectorId = global::haxe.lang.Runtime.toInt(value);
						if (this.sectorIdChanged != null)
						{
							this.sectorIdChanged(this._sectorId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: sectorId");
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
		
		protected int _index;
		protected global::lanvetor.rambo.gameData.OpenChestResult _reward;
		protected int _sectorId;
	}
}
