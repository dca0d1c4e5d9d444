/*
 * Holds the running state of one mission: its def id, current stage index and reputation type, an
 * array of quest dictionaries, completion flags and an optional end time. The constructor copies
 * each field only when present and otherwise leaves the C# defaults (null, 0, false). It builds
 * the nested MissionQuestState objects through DataConvert.array and DispatchingDictionary.
 * Dispatch replaces a field from a one-name path and raises its event. No field here forwards a
 * longer path, so even questStates must be replaced whole.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A mission the player runs: its def, the stage reached and the reputation branch chosen, the
	/// quests of each stage by branch, and whether it is finished and seen.
	/// </summary>
	public class MissionState : global::lanvetor.rambo.gameData.IDispatcher
	{
		public MissionState(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "defId"))
			{
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "currentStageIndex"))
			{
				// An absent currentStageIndex reads as 0, the same as a source that gives stage 0.
				this._currentStageIndex = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "currentStageIndex", 1754951949, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "currentStageReputationType"))
			{
				this._currentStageReputationType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "currentStageReputationType", 857092664, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "questStates"))
			{
				// Each array element becomes its own dictionary keyed by the raw string key, and
				// each value becomes a new MissionQuestState. For example, an element holding two
				// keys yields a dictionary of two quest states.
				this._questStates = global::lanvetor.DataConvert.array<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>>(global::haxe.lang.Runtime.getField(value, "questStates", 1097330372, true), (v) => new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>((k) => k, (v) => new global::lanvetor.rambo.gameData.MissionQuestState(v), v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "finished"))
			{
				// finished and seen are plain bools, so an absent field reads as false, the same
				// as an explicit false.
				this._finished = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "finished", 353276786, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "seen"))
			{
				this._seen = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "seen", 1280345467, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "endTime"))
			{
				// endTime stays null both when the field is missing and when it holds null.
				// Otherwise it is converted to double.
				this._endTime = ( (global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true))) );
			}
			
		}
		
		public event global::System.Action<string> defIdChanged;
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public event global::System.Action<int> currentStageIndexChanged;
		public int currentStageIndex { get { return this._get_currentStageIndex(); } }
		protected int _get_currentStageIndex() { return this._currentStageIndex; }
		
		public event global::System.Action<string> currentStageReputationTypeChanged;
		public string currentStageReputationType { get { return this._get_currentStageReputationType(); } }
		protected string _get_currentStageReputationType() { return this._currentStageReputationType; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>[]> questStatesChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>[] questStates { get { return this._get_questStates(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>[] _get_questStates() { return this._questStates; }
		
		public event global::System.Action<bool> finishedChanged;
		public bool finished { get { return this._get_finished(); } }
		protected bool _get_finished() { return this._finished; }
		
		public event global::System.Action<bool> seenChanged;
		public bool seen { get { return this._get_seen(); } }
		protected bool _get_seen() { return this._seen; }
		
		public event global::System.Action<double?> endTimeChanged;
		public double? endTime { get { return this._get_endTime(); } }
		protected double? _get_endTime() { return this._endTime; }
		
		/// <summary>
		/// The top of the stack names the field, and anything below it would address a part of that
		/// field. Every case here throws on such a path, so a change inside one quest arrives as a
		/// new questStates array rather than as a nested update.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "defId":
				{
					if (!tmp)
					{
						this._defId = global::haxe.lang.Runtime.toString(value);
						if (this.defIdChanged != null)
						{
							this.defIdChanged(this._defId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
				}
				break;
				case "currentStageIndex":
				{
					if (!tmp)
					{
						// The index is taken as given; nothing here relates it to the length of
						// questStates.
						this._currentStageIndex = global::haxe.lang.Runtime.toInt(value);
						if (this.currentStageIndexChanged != null)
						{
							this.currentStageIndexChanged(this._currentStageIndex);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: currentStageIndex");
					}
				}
				break;
				case "currentStageReputationType":
				{
					if (!tmp)
					{
						this._currentStageReputationType = global::haxe.lang.Runtime.toString(value);
						if (this.currentStageReputationTypeChanged != null)
						{
							this.currentStageReputationTypeChanged(this._currentStageReputationType);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: currentStageReputationType");
					}
				}
				break;
				case "questStates":
				{
					if (!tmp)
					{
						// Rebuilds the full array from the new value and replaces every old
						// dictionary and quest state. Handlers that kept an element from before
						// now hold an object no longer reachable from this state. A null value
						// clears the array.
						this._questStates = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>>(value, (v) => new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>((k) => k, (v) => new global::lanvetor.rambo.gameData.MissionQuestState(v), v)) );
						if (this.questStatesChanged != null)
						{
							this.questStatesChanged(this._questStates);
						}
					}
					else
					{
						// questStates takes no deeper path, because its array elements are not
						// addressed by name here.
						throw new global::System.Exception("Invalid change dispatch: questStates");
					}
				}
				break;
				case "finished":
				{
					if (!tmp)
					{
						// The event fires on every dispatch, even if finished already held the
						// same value.
						this._finished = global::haxe.lang.Runtime.toBool(value);
						if (this.finishedChanged != null)
						{
							this.finishedChanged(this._finished);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: finished");
					}
				}
				break;
				case "seen":
				{
					if (!tmp)
					{
						this._seen = global::haxe.lang.Runtime.toBool(value);
						if (this.seenChanged != null)
						{
							this.seenChanged(this._seen);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: seen");
					}
				}
				break;
				case "endTime":
				{
					if (!tmp)
					{
						// Null clears endTime instead of converting it, keeping "no end time"
						// distinct from 0.
						this._endTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.endTimeChanged != null)
						{
							this.endTimeChanged(this._endTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
				}
				break;
				default:
				{
					// Pushing the name back leaves the caller's stack unchanged when this state
					// does not own the field.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _defId;
		protected int _currentStageIndex;
		protected string _currentStageReputationType;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionQuestState, global::lanvetor.rambo.gameData.MissionQuestState>[] _questStates;
		protected bool _finished;
		protected bool _seen;
		protected double? _endTime;
	}
}
