/*
 * Holds the result of one npc-chain event. It records the reward id, an optional multiplier, the
 * place and points, cell progress counts, and the event, chain, difficulty and optional stage it
 * belongs to. The constructor copies each field only when present, so absent strings stay null,
 * absent ints stay 0 and absent optionals stay null. Dispatch changes one field at a time from a
 * one-name path and raises that field's event after the new value is stored. Every field is a
 * leaf, so any longer path throws.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The reward an npc-chain event gave: the id of the reward (npcChains.rewards), place, points and
	/// multiplier, and the event, chain, difficulty and stage it came from.
	/// </summary>
	public class NpcChainEventReward : global::lanvetor.rambo.gameData.IDispatcher
	{
		public NpcChainEventReward(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				// Here reward is only an id string, unlike MissionQuestState, where reward is a
				// nested object with its own dispatch.
				this._reward = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rewardMultiplier"))
			{
				// The multiplier keeps null distinct from any number. A missing or null field
				// leaves it empty rather than 0 or 1, so readers must choose their own fallback.
				this._rewardMultiplier = ( (global::haxe.lang.Runtime.getField(value, "rewardMultiplier", 2099529680, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "rewardMultiplier", 2099529680, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "position"))
			{
				// position and points are plain ints, so an absent value reads as 0, just like an
				// explicit 0.
				this._position = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "position", 1257939113, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "points"))
			{
				this._points = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "points", 1999508003, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "completedCellCount"))
			{
				// completedCellCount and totalCellCount are kept separately and never compared
				// here. A ratio such as 3 of 8 cells must be derived by the reader, who must also
				// handle a total of 0.
				this._completedCellCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "completedCellCount", 618241218, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "totalCellCount"))
			{
				this._totalCellCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "totalCellCount", 279862121, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "eventId"))
			{
				this._eventId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "eventId", 110805653, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "chainId"))
			{
				this._chainId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chainId", 1233377084, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "difficulty"))
			{
				this._difficulty = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "difficulty", 1200508475, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "stage"))
			{
				// stage is optional: a null field keeps it empty, distinct from stage 0.
				this._stage = ( (global::haxe.lang.Runtime.getField(value, "stage", 67857086, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "stage", 67857086, true))) );
			}
		}
		
		public event global::System.Action<string> rewardChanged;
		public string reward { get { return this._get_reward(); } }
		protected string _get_reward() { return this._reward; }
		
		public event global::System.Action<double?> rewardMultiplierChanged;
		public double? rewardMultiplier { get { return this._get_rewardMultiplier(); } }
		protected double? _get_rewardMultiplier() { return this._rewardMultiplier; }
		
		public event global::System.Action<int> positionChanged;
		public int position { get { return this._get_position(); } }
		protected int _get_position() { return this._position; }
		
		public event global::System.Action<int> pointsChanged;
		public int points { get { return this._get_points(); } }
		protected int _get_points() { return this._points; }
		
		public event global::System.Action<int> completedCellCountChanged;
		public int completedCellCount { get { return this._get_completedCellCount(); } }
		protected int _get_completedCellCount() { return this._completedCellCount; }
		
		public event global::System.Action<int> totalCellCountChanged;
		public int totalCellCount { get { return this._get_totalCellCount(); } }
		protected int _get_totalCellCount() { return this._totalCellCount; }
		
		public event global::System.Action<string> eventIdChanged;
		public string eventId { get { return this._get_eventId(); } }
		protected string _get_eventId() { return this._eventId; }
		
		public event global::System.Action<string> chainIdChanged;
		public string chainId { get { return this._get_chainId(); } }
		protected string _get_chainId() { return this._chainId; }
		
		public event global::System.Action<string> difficultyChanged;
		public string difficulty { get { return this._get_difficulty(); } }
		protected string _get_difficulty() { return this._difficulty; }
		
		public event global::System.Action<int?> stageChanged;
		public int? stage { get { return this._get_stage(); } }
		protected int? _get_stage() { return this._stage; }
		
		/// <summary>
		/// Pops the field name and treats any name still on the stack as an error, because none of
		/// these fields have parts to dispatch into. Handlers are called right after the
		/// assignment, so they can also read the same value through the property.
		/// </summary>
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
						// No comparison with the old value is made, so the event fires on every
						// dispatch, even when the new reward id equals the old one.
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
				case "rewardMultiplier":
				{
					if (!tmp)
					{
						// Null clears the multiplier. Any other value is converted to double, so
						// an integer 2 from the source is stored as 2.0.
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
						// Unlike the optional fields, a null value gets no special case here and
						// goes straight to toInt.
						this._position = global::haxe.lang.Runtime.toInt(value);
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
				case "completedCellCount":
				{
					if (!tmp)
					{
						this._completedCellCount = global::haxe.lang.Runtime.toInt(value);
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
						// Each count is updated by its own dispatch, so between two dispatches a
						// reader can see a new total beside an old completed count.
						this._totalCellCount = global::haxe.lang.Runtime.toInt(value);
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
				case "eventId":
				{
					if (!tmp)
					{
						this._eventId = global::haxe.lang.Runtime.toString(value);
						if (this.eventIdChanged != null)
						{
							this.eventIdChanged(this._eventId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: eventId");
					}
				}
				break;
				case "chainId":
				{
					if (!tmp)
					{
						// eventId, chainId and difficulty are plain strings set one at a time; a
						// dispatch of one does not refresh the others.
						this._chainId = global::haxe.lang.Runtime.toString(value);
						if (this.chainIdChanged != null)
						{
							this.chainIdChanged(this._chainId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: chainId");
					}
				}
				break;
				case "difficulty":
				{
					if (!tmp)
					{
						this._difficulty = global::haxe.lang.Runtime.toString(value);
						if (this.difficultyChanged != null)
						{
							this.difficultyChanged(this._difficulty);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: difficulty");
					}
				}
				break;
				case "stage":
				{
					if (!tmp)
					{
						// As in the constructor, null keeps stage empty instead of turning it into
						// 0.
						this._stage = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.stageChanged != null)
						{
							this.stageChanged(this._stage);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: stage");
					}
				}
				break;
				default:
				{
					// The popped name is pushed back, so the stack reaches the caller unchanged
					// along with the false result.
					path.Push(field);
					return false;
				}
			}
			
			// Reached after any handled case, telling the caller that the path was consumed.
			return true;
		}
		
		protected string _reward;
		protected double? _rewardMultiplier;
		protected int _position;
		protected int _points;
		protected int _completedCellCount;
		protected int _totalCellCount;
		protected string _eventId;
		protected string _chainId;
		protected string _difficulty;
		protected int? _stage;
	}
}
