/*
 * Holds the mission collections and the times of the next regular and temporary missions. The data
 * is built from a loosely typed object and then kept current by path-based change dispatch.
 * Current and processed missions are DispatchingDictionary instances keyed by string. A change to
 * one mission therefore travels down through the dictionary into that MissionState or
 * ProcessedMissionState instead of rebuilding the whole collection. The two times are plain
 * doubles that are replaced whole and raise their events.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The missions running now.
	/// </summary>
	public class MissionsData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public MissionsData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "currentMissions"))
			{
				// Keys pass through unchanged, and each value is wrapped in a new MissionState.
				// When the field is absent, the dictionary stays null until a whole-value dispatch
				// sets it.
				this._currentMissions = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState>((k) => k, (v) => new global::lanvetor.rambo.gameData.MissionState(v), global::haxe.lang.Runtime.getField(value, "currentMissions", 888486912, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "processedMissions"))
			{
				this._processedMissions = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState>((k) => k, (v) => new global::lanvetor.rambo.gameData.ProcessedMissionState(v), global::haxe.lang.Runtime.getField(value, "processedMissions", 1344090453, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "nextRegularMissionTime"))
			{
				// An absent time stays at 0, since both time fields are non-nullable doubles.
				this._nextRegularMissionTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "nextRegularMissionTime", 1856084816, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "nextTemporaryMissionTime"))
			{
				this._nextTemporaryMissionTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "nextTemporaryMissionTime", 52826363, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState>> currentMissionsChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState> currentMissions { get { return this._get_currentMissions(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState> _get_currentMissions() { return this._currentMissions; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState>> processedMissionsChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState> processedMissions { get { return this._get_processedMissions(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState> _get_processedMissions() { return this._processedMissions; }
		
		public event global::System.Action<double> nextRegularMissionTimeChanged;
		public double nextRegularMissionTime { get { return this._get_nextRegularMissionTime(); } }
		protected double _get_nextRegularMissionTime() { return this._nextRegularMissionTime; }
		
		public event global::System.Action<double> nextTemporaryMissionTimeChanged;
		public double nextTemporaryMissionTime { get { return this._get_nextTemporaryMissionTime(); } }
		protected double _get_nextTemporaryMissionTime() { return this._nextTemporaryMissionTime; }
		
		/// <summary>
		/// A one-name path replaces the field and raises its event. A longer path is accepted only
		/// for the two dictionaries, which receive the rest of the stack. The time fields throw on
		/// a longer path because they have no parts.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "currentMissions":
				{
					if (!tmp)
					{
						// Replacing the whole dictionary drops every existing MissionState, so
						// events on the old states no longer fire from dispatches here. A null
						// value clears the collection.
						this._currentMissions = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState>((k) => k, (v) => new global::lanvetor.rambo.gameData.MissionState(v), value) );
						if (this.currentMissionsChanged != null)
						{
							this.currentMissionsChanged(this._currentMissions);
						}
					}
					else
					{
						// Forwards the rest of a stack that held currentMissions, then a mission
						// key, then a field of that mission. The dictionary must exist, and its
						// result is not checked, so this case returns true.
						this.currentMissions.Dispatch(path, value);
					}
				}
				break;
				case "processedMissions":
				{
					if (!tmp)
					{
						// Same rule as currentMissions: null clears the processed set, otherwise
						// every entry becomes a new ProcessedMissionState.
						this._processedMissions = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState>((k) => k, (v) => new global::lanvetor.rambo.gameData.ProcessedMissionState(v), value) );
						if (this.processedMissionsChanged != null)
						{
							this.processedMissionsChanged(this._processedMissions);
						}
					}
					else
					{
						this.processedMissions.Dispatch(path, value);
					}
				}
				break;
				case "nextRegularMissionTime":
				{
					if (!tmp)
					{
						this._nextRegularMissionTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.nextRegularMissionTimeChanged != null)
						{
							this.nextRegularMissionTimeChanged(this._nextRegularMissionTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: nextRegularMissionTime");
					}
				}
				break;
				case "nextTemporaryMissionTime":
				{
					if (!tmp)
					{
						this._nextTemporaryMissionTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.nextTemporaryMissionTimeChanged != null)
						{
							this.nextTemporaryMissionTimeChanged(this._nextTemporaryMissionTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: nextTemporaryMissionTime");
					}
				}
				break;
				default:
				{
					// Restoring the name keeps the stack intact, so the caller can route the path
					// elsewhere after the false result.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState> _currentMissions;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState> _processedMissions;
		protected double _nextRegularMissionTime;
		protected double _nextTemporaryMissionTime;
	}
}
