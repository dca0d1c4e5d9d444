using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The reward an npc-chain event gave: place, points and multiplier.
	/// </summary>
	public class NpcChainEventReward : global::lanvetor.rambo.gameData.IDispatcher
	{
		public NpcChainEventReward(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				this._reward = new global::lanvetor.rambo.defData.ChainEventRewardDef(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rewardMultiplier"))
			{
				this._rewardMultiplier = ( (global::haxe.lang.Runtime.getField(value, "rewardMultiplier", 2099529680, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "rewardMultiplier", 2099529680, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "position"))
			{
				this._position = ( (global::haxe.lang.Runtime.getField(value, "position", 1257939113, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "position", 1257939113, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "points"))
			{
				this._points = ( (global::haxe.lang.Runtime.getField(value, "points", 1999508003, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "points", 1999508003, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "completedCellCount"))
			{
				this._completedCellCount = ( (global::haxe.lang.Runtime.getField(value, "completedCellCount", 618241218, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "completedCellCount", 618241218, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "totalCellCount"))
			{
				this._totalCellCount = ( (global::haxe.lang.Runtime.getField(value, "totalCellCount", 279862121, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "totalCellCount", 279862121, true))) );
			}
			
		}
		
		public event global::System.Action<global::lanvetor.rambo.defData.ChainEventRewardDef> rewardChanged;
		public global::lanvetor.rambo.defData.ChainEventRewardDef reward { get { return this._get_reward(); } }
		protected global::lanvetor.rambo.defData.ChainEventRewardDef _get_reward() { return this._reward; }
		
		public event global::System.Action<double?> rewardMultiplierChanged;
		public double? rewardMultiplier { get { return this._get_rewardMultiplier(); } }
		protected double? _get_rewardMultiplier() { return this._rewardMultiplier; }
		
		public event global::System.Action<int?> positionChanged;
		public int? position { get { return this._get_position(); } }
		protected int? _get_position() { return this._position; }
		
		public event global::System.Action<int?> pointsChanged;
		public int? points { get { return this._get_points(); } }
		protected int? _get_points() { return this._points; }
		
		public event global::System.Action<int?> completedCellCountChanged;
		public int? completedCellCount { get { return this._get_completedCellCount(); } }
		protected int? _get_completedCellCount() { return this._completedCellCount; }
		
		public event global::System.Action<int?> totalCellCountChanged;
		public int? totalCellCount { get { return this._get_totalCellCount(); } }
		protected int? _get_totalCellCount() { return this._totalCellCount; }
		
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
						this._reward = ( (value == default(object)) ? null : new global::lanvetor.rambo.defData.ChainEventRewardDef(value) );
						if (this.rewardChanged != null)
						{
							this.rewardChanged(this._reward);
						}
					}
					else
					{
						this.reward.Dispatch(path, value);
					}
				}
				break;
				case "rewardMultiplier":
				{
					if (!tmp)
					{
						this._rewardMultiplier = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.rewardMultiplierChanged != null)
						{
							this.rewardMultiplierChanged(this._rewardMultiplier);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: rewardMultiplier");
					}
				}
				break;
				case "position":
				{
					if (!tmp)
					{
						this._position = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.positionChanged != null)
						{
							this.positionChanged(this._position);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: position");
					}
				}
				break;
				case "points":
				{
					if (!tmp)
					{
						this._points = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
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
				case "completedCellCount":
				{
					if (!tmp)
					{
						this._completedCellCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.completedCellCountChanged != null)
						{
							this.completedCellCountChanged(this._completedCellCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: completedCellCount");
					}
				}
				break;
				case "totalCellCount":
				{
					if (!tmp)
					{
						this._totalCellCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.totalCellCountChanged != null)
						{
							this.totalCellCountChanged(this._totalCellCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: totalCellCount");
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
		
		protected global::lanvetor.rambo.defData.ChainEventRewardDef _reward;
		protected double? _rewardMultiplier;
		protected int? _position;
		protected int? _points;
		protected int? _completedCellCount;
		protected int? _totalCellCount;
	}
}
