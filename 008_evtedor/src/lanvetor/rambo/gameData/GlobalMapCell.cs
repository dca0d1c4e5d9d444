using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// One cell of the global map. The factory builds the subclass named for its cellId.
	/// </summary>
	public class GlobalMapCell : global::lanvetor.rambo.gameData.IDispatcher
	{
		public GlobalMapCell(object value)
		{
			this._cellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "cellId", 75664925, true));
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "level"))
			{
				this._level = ( (global::haxe.lang.Runtime.getField(value, "level", 1919096196, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "playerId"))
			{
				this._playerId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "playerId", 1213433244, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "playerMapId"))
			{
				this._playerMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "playerMapId", 167693942, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "playerClanId"))
			{
				this._playerClanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "playerClanId", 16672658, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "npcMapId"))
			{
				this._npcMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "npcMapId", 1890799606, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "time"))
			{
				this._time = ( (global::haxe.lang.Runtime.getField(value, "time", 1291635725, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "time", 1291635725, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "takeoverTime"))
			{
				this._takeoverTime = ( (global::haxe.lang.Runtime.getField(value, "takeoverTime", 1823906504, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "takeoverTime", 1823906504, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "takenCount"))
			{
				this._takenCount = ( (global::haxe.lang.Runtime.getField(value, "takenCount", 941034760, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "takenCount", 941034760, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "battleReward"))
			{
				this._battleReward = new global::lanvetor.rambo.gameData.BattleRewardAtStake(global::haxe.lang.Runtime.getField(value, "battleReward", 2141130439, true));
			}
			
		}
		
		public event global::System.Action<string> cellIdChanged;
		public string cellId { get { return this._get_cellId(); } }
		protected string _get_cellId() { return this._cellId; }
		
		public event global::System.Action<string> nameChanged;
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public event global::System.Action<int?> levelChanged;
		public int? level { get { return this._get_level(); } }
		protected int? _get_level() { return this._level; }
		
		public event global::System.Action<string> playerIdChanged;
		public string playerId { get { return this._get_playerId(); } }
		protected string _get_playerId() { return this._playerId; }
		
		public event global::System.Action<string> playerMapIdChanged;
		public string playerMapId { get { return this._get_playerMapId(); } }
		protected string _get_playerMapId() { return this._playerMapId; }
		
		public event global::System.Action<string> playerClanIdChanged;
		public string playerClanId { get { return this._get_playerClanId(); } }
		protected string _get_playerClanId() { return this._playerClanId; }
		
		public event global::System.Action<string> npcMapIdChanged;
		public string npcMapId { get { return this._get_npcMapId(); } }
		protected string _get_npcMapId() { return this._npcMapId; }
		
		public event global::System.Action<double?> timeChanged;
		public double? time { get { return this._get_time(); } }
		protected double? _get_time() { return this._time; }
		
		public event global::System.Action<double?> takeoverTimeChanged;
		public double? takeoverTime { get { return this._get_takeoverTime(); } }
		protected double? _get_takeoverTime() { return this._takeoverTime; }
		
		public event global::System.Action<int?> takenCountChanged;
		public int? takenCount { get { return this._get_takenCount(); } }
		protected int? _get_takenCount() { return this._takenCount; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.BattleRewardAtStake> battleRewardChanged;
		public global::lanvetor.rambo.gameData.BattleRewardAtStake battleReward { get { return this._get_battleReward(); } }
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake _get_battleReward() { return this._battleReward; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "cellId":
				{
					if (!tmp)
					{
						this._cellId = global::haxe.lang.Runtime.toString(value);
						if (this.cellIdChanged != null)
						{
							this.cellIdChanged(this._cellId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: cellId");
					}
				}
				break;
				case "name":
				{
					if (!tmp)
					{
						this._name = global::haxe.lang.Runtime.toString(value);
						if (this.nameChanged != null)
						{
							this.nameChanged(this._name);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: name");
					}
				}
				break;
				case "level":
				{
					if (!tmp)
					{
						this._level = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.levelChanged != null)
						{
							this.levelChanged(this._level);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: level");
					}
				}
				break;
				case "playerId":
				{
					if (!tmp)
					{
						this._playerId = global::haxe.lang.Runtime.toString(value);
						if (this.playerIdChanged != null)
						{
							this.playerIdChanged(this._playerId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: playerId");
					}
				}
				break;
				case "playerMapId":
				{
					if (!tmp)
					{
						this._playerMapId = global::haxe.lang.Runtime.toString(value);
						if (this.playerMapIdChanged != null)
						{
							this.playerMapIdChanged(this._playerMapId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: playerMapId");
					}
				}
				break;
				case "playerClanId":
				{
					if (!tmp)
					{
						this._playerClanId = global::haxe.lang.Runtime.toString(value);
						if (this.playerClanIdChanged != null)
						{
							this.playerClanIdChanged(this._playerClanId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: playerClanId");
					}
				}
				break;
				case "npcMapId":
				{
					if (!tmp)
					{
						this._npcMapId = global::haxe.lang.Runtime.toString(value);
						if (this.npcMapIdChanged != null)
						{
							this.npcMapIdChanged(this._npcMapId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: npcMapId");
					}
				}
				break;
				case "time":
				{
					if (!tmp)
					{
						this._time = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.timeChanged != null)
						{
							this.timeChanged(this._time);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: time");
					}
				}
				break;
				case "takeoverTime":
				{
					if (!tmp)
					{
						this._takeoverTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.takeoverTimeChanged != null)
						{
							this.takeoverTimeChanged(this._takeoverTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: takeoverTime");
					}
				}
				break;
				case "takenCount":
				{
					if (!tmp)
					{
						this._takenCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.takenCountChanged != null)
						{
							this.takenCountChanged(this._takenCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: takenCount");
					}
				}
				break;
				case "battleReward":
				{
					if (!tmp)
					{
						this._battleReward = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.BattleRewardAtStake(value) );
						if (this.battleRewardChanged != null)
						{
							this.battleRewardChanged(this._battleReward);
						}
					}
					else
					{
						this.battleReward.Dispatch(path, value);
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
		
		protected string _cellId;
		protected string _name;
		protected int? _level;
		protected string _playerId;
		protected string _playerMapId;
		protected string _playerClanId;
		protected string _npcMapId;
		protected double? _time;
		protected double? _takeoverTime;
		protected int? _takenCount;
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake _battleReward;
	}
}
