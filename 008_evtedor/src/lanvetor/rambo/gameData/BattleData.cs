/*
 * Holds one battle: its definitions and start state as strings, the actions so far, the battle
 * kind, its start time and an optional version. The constructor reads defs, state and startTime
 * unconditionally and the other keys only when present. Dispatch keeps the object current: each
 * name popped from the path stack replaces one field and raises its event. No field here accepts a
 * deeper path, so actions can only be replaced as a whole list.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The battle being fought: serialized defs and start state, the actions so far, its kind and start.
	/// </summary>
	public class BattleData : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Missing optional keys leave actions, kind and version null.
		/// </summary>
		public BattleData(object value)
		{
			this._defs = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defs", 1114002190, true));
			this._state = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "state", 67859985, true));
			if (global::haxe.root.Reflect.hasField(value, "actions"))
			{
				// Each array element is wrapped in an ActionEntry.
				this._actions = global::lanvetor.DataConvert.array<global::lanvetor.rambo.actionEntry.ActionEntry>(global::haxe.lang.Runtime.getField(value, "actions", 1731068925, true), (v) => new global::lanvetor.rambo.actionEntry.ActionEntry(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "kind"))
			{
				this._kind = new global::lanvetor.rambo.gameData.BattleKind(global::haxe.lang.Runtime.getField(value, "kind", 1191829844, true));
			}
			
			// getField_f reads the value straight as a double, with no null branch like the one
			// for version.
			this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
			if (global::haxe.root.Reflect.hasField(value, "version"))
			{
				// A version that is present but null stays null instead of becoming 0.
				this._version = ( (global::haxe.lang.Runtime.getField(value, "version", 2096228120, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "version", 2096228120, true))) );
			}
			
		}
		
		public event global::System.Action<string> defsChanged;
		public string defs { get { return this._get_defs(); } }
		protected string _get_defs() { return this._defs; }
		
		public event global::System.Action<string> stateChanged;
		public string state { get { return this._get_state(); } }
		protected string _get_state() { return this._state; }
		
		public event global::System.Action<global::lanvetor.rambo.actionEntry.ActionEntry[]> actionsChanged;
		public global::lanvetor.rambo.actionEntry.ActionEntry[] actions { get { return this._get_actions(); } }
		protected global::lanvetor.rambo.actionEntry.ActionEntry[] _get_actions() { return this._actions; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.BattleKind> kindChanged;
		public global::lanvetor.rambo.gameData.BattleKind kind { get { return this._get_kind(); } }
		protected global::lanvetor.rambo.gameData.BattleKind _get_kind() { return this._kind; }
		
		public event global::System.Action<double> startTimeChanged;
		public double startTime { get { return this._get_startTime(); } }
		protected double _get_startTime() { return this._startTime; }
		
		public event global::System.Action<int?> versionChanged;
		public int? version { get { return this._get_version(); } }
		protected int? _get_version() { return this._version; }
		
		/// <summary>
		/// Pops the top name, and tmp is true when more names follow it, which every field here
		/// rejects with an exception. Returns true once a field is replaced and its event raised,
		/// and false for a name it does not know.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "defs":
				{
					if (!tmp)
					{
						this._defs = global::haxe.lang.Runtime.toString(value);
						if (this.defsChanged != null)
						{
							this.defsChanged(this._defs);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: defs");
					}
				}
				break;
				case "state":
				{
					if (!tmp)
					{
						this._state = global::haxe.lang.Runtime.toString(value);
						if (this.stateChanged != null)
						{
							this.stateChanged(this._state);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: state");
					}
				}
				break;
				case "actions":
				{
					if (!tmp)
					{
						// A null value clears the list. Otherwise the whole array is rebuilt, so
						// adding one action still means sending every action.
						this._actions = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.actionEntry.ActionEntry>(value, (v) => new global::lanvetor.rambo.actionEntry.ActionEntry(v)) );
						if (this.actionsChanged != null)
						{
							this.actionsChanged(this._actions);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: actions");
					}
				}
				break;
				case "kind":
				{
					if (!tmp)
					{
						// A null value clears kind. Otherwise a new BattleKind is built from
						// value.
						this._kind = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.BattleKind(value) );
						if (this.kindChanged != null)
						{
							this.kindChanged(this._kind);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: kind");
					}
				}
				break;
				case "startTime":
				{
					if (!tmp)
					{
						// startTime is a plain double, unlike version, so there is no null branch
						// here.
						this._startTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.startTimeChanged != null)
						{
							this.startTimeChanged(this._startTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
				}
				break;
				case "version":
				{
					if (!tmp)
					{
						this._version = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.versionChanged != null)
						{
							this.versionChanged(this._version);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: version");
					}
				}
				break;
				default:
				{
					// Pushing the name back returns the stack to the caller unchanged.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _defs;
		protected string _state;
		protected global::lanvetor.rambo.actionEntry.ActionEntry[] _actions;
		protected global::lanvetor.rambo.gameData.BattleKind _kind;
		protected double _startTime;
		protected int? _version;
	}
}
