/*
 * Holds an event's parameters, built once from a dynamic object. activityId, matchmaking, the
 * counts, maxOfflineTime, restrictions and startType are read unconditionally, while the stage
 * index, start time offset and opponents timeout stay null when their fields are absent. Dispatch
 * applies a change addressed by a stack of field names, top first. With one name left it replaces
 * that field and raises the matching changed event; with more names it forwards the rest to the
 * matchmaking, restrictions or startType child, and scalar fields reject deeper paths. An unknown
 * name is pushed back and false is returned, so an override or the caller can try it.
 */
namespace lanvetor.rambo.defData {
	public class EventParameters : lanvetor.rambo.gameData.IDispatcher{
		protected string _activityId;
		protected EventMatchmaking _matchmaking;
		/// <summary>
		/// Null when the input lacks the field, which keeps it distinct from an explicit index of
		/// 0; the start time offset and the opponents timeout follow the same rule.
		/// </summary>
		protected System.Nullable<int> _matchmakingStageIndex;
		protected System.Nullable<double> _matchmakingStartTimeOffset;
		protected int _maxCount;
		protected double _maxOfflineTime;
		protected int _minCount;
		protected System.Nullable<int> _opponentsRequestTimeout;
		protected EventRestrictionsDef _restrictions;
		protected EventParameters_startType _startType;
		public EventParameters(object value) {
			this._activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "activityId", 1492434826, true));
			// matchmaking, restrictions and startType are built unconditionally here, and Dispatch
			// also always constructs a new object for them, so these children are never null once
			// the constructor returns.
			this._matchmaking = new EventMatchmaking(haxe.lang.Runtime.getField(value, "matchmaking", 156730800, true));
			if (haxe.root.Reflect.hasField(value, "matchmakingStageIndex")) {
				this._matchmakingStageIndex = (System.Nullable<int>)haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "matchmakingStageIndex", 1791980868, true));
			}
			if (haxe.root.Reflect.hasField(value, "matchmakingStartTimeOffset")) {
				this._matchmakingStartTimeOffset = (System.Nullable<double>)haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "matchmakingStartTimeOffset", 433180338, true));
			}
			// getField_f yields a double and the cast truncates toward zero, so an input of 3.7
			// becomes 3; minCount is read the same way.
			this._maxCount = (int)haxe.lang.Runtime.getField_f(value, "maxCount", 1954584459, true);
			this._maxOfflineTime = haxe.lang.Runtime.getField_f(value, "maxOfflineTime", 471612492, true);
			this._minCount = (int)haxe.lang.Runtime.getField_f(value, "minCount", 1100657117, true);
			if (haxe.root.Reflect.hasField(value, "opponentsRequestTimeout")) {
				this._opponentsRequestTimeout = (System.Nullable<int>)haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "opponentsRequestTimeout", 1982165480, true));
			}
			this._restrictions = new EventRestrictionsDef(haxe.lang.Runtime.getField(value, "restrictions", 1109859047, true));
			this._startType = new EventParameters_startType(haxe.lang.Runtime.getField(value, "startType", 100428860, true));
		}
		public event System.Action<EventParameters_startType> startTypeChanged;
		public event System.Action<EventRestrictionsDef> restrictionsChanged;
		public event System.Action<System.Nullable<int>> opponentsRequestTimeoutChanged;
		public event System.Action<int> minCountChanged;
		public event System.Action<double> maxOfflineTimeChanged;
		public event System.Action<int> maxCountChanged;
		public event System.Action<System.Nullable<double>> matchmakingStartTimeOffsetChanged;
		public event System.Action<System.Nullable<int>> matchmakingStageIndexChanged;
		public event System.Action<EventMatchmaking> matchmakingChanged;
		public event System.Action<string> activityIdChanged;
		public EventParameters_startType startType {
			get {
				return this._get_startType();
			}
		}
		public EventRestrictionsDef restrictions {
			get {
				return this._get_restrictions();
			}
		}
		public System.Nullable<int> opponentsRequestTimeout {
			get {
				return this._get_opponentsRequestTimeout();
			}
		}
		public int minCount {
			get {
				return this._get_minCount();
			}
		}
		public double maxOfflineTime {
			get {
				return this._get_maxOfflineTime();
			}
		}
		public int maxCount {
			get {
				return this._get_maxCount();
			}
		}
		public System.Nullable<double> matchmakingStartTimeOffset {
			get {
				return this._get_matchmakingStartTimeOffset();
			}
		}
		public System.Nullable<int> matchmakingStageIndex {
			get {
				return this._get_matchmakingStageIndex();
			}
		}
		public EventMatchmaking matchmaking {
			get {
				return this._get_matchmaking();
			}
		}
		public string activityId {
			get {
				return this._get_activityId();
			}
		}
		protected string _get_activityId() {
			return this._activityId;
		}
		protected EventMatchmaking _get_matchmaking() {
			return this._matchmaking;
		}
		protected System.Nullable<int> _get_matchmakingStageIndex() {
			return this._matchmakingStageIndex;
		}
		protected System.Nullable<double> _get_matchmakingStartTimeOffset() {
			return this._matchmakingStartTimeOffset;
		}
		protected int _get_maxCount() {
			return this._maxCount;
		}
		protected double _get_maxOfflineTime() {
			return this._maxOfflineTime;
		}
		protected int _get_minCount() {
			return this._minCount;
		}
		protected System.Nullable<int> _get_opponentsRequestTimeout() {
			return this._opponentsRequestTimeout;
		}
		protected EventRestrictionsDef _get_restrictions() {
			return this._restrictions;
		}
		protected EventParameters_startType _get_startType() {
			return this._startType;
		}
		/// <summary>
		/// Consumes one name from path per level of nesting. It returns true when the name belongs
		/// to this class, whether the change was applied here or forwarded to a child, and false
		/// only when the top name is unknown here.
		/// </summary>
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value) {
			string field = path.Pop();
			// hasPath is taken after the pop. A path of maxCount alone leaves 0 names and sets the
			// value. A path of restrictions then eventActivity, top first, leaves 1 name and
			// forwards it.
			bool hasPath = path.Count > 0;
			switch (field) {
			case "activityId":
				{
					if (!hasPath) {
						this._activityId = haxe.lang.Runtime.toString(value);
						if (this.activityIdChanged != null) {
							this.activityIdChanged(this._activityId);
						}
					} else {
						// A scalar has no subfields, so a longer path throws instead of being
						// silently dropped.
						throw new System.Exception("Invalid change dispatch: activityId");
					}
					break;
				}
			case "matchmaking":
				{
					if (!hasPath) {
						// Whole replacement builds a fresh EventMatchmaking from value, and
						// handlers attached to the previous instance's events stay on that old
						// object.
						this._matchmaking = new EventMatchmaking(value);
						if (this.matchmakingChanged != null) {
							this.matchmakingChanged(this._matchmaking);
						}
					} else {
						// The child's return value is ignored, so this case still returns true
						// even when the child pushed the name back and declined it.
						this.matchmaking.Dispatch(path, value);
					}
					break;
				}
			case "matchmakingStageIndex":
				{
					if (!hasPath) {
						// A null value clears the index instead of being converted. maxCount and
						// minCount have no such branch because their fields are not nullable.
						this._matchmakingStageIndex = (value == null ? default(System.Nullable<int>) : (System.Nullable<int>)haxe.lang.Runtime.toInt(value));
						if (this.matchmakingStageIndexChanged != null) {
							this.matchmakingStageIndexChanged(this._matchmakingStageIndex);
						}
					} else {
						throw new System.Exception("Invalid change dispatch: matchmakingStageIndex");
					}
					break;
				}
			case "matchmakingStartTimeOffset":
				{
					if (!hasPath) {
						this._matchmakingStartTimeOffset = (value == null ? default(System.Nullable<double>) : (System.Nullable<double>)haxe.lang.Runtime.toDouble(value));
						if (this.matchmakingStartTimeOffsetChanged != null) {
							this.matchmakingStartTimeOffsetChanged(this._matchmakingStartTimeOffset);
						}
					} else {
						throw new System.Exception("Invalid change dispatch: matchmakingStartTimeOffset");
					}
					break;
				}
			case "maxCount":
				{
					if (!hasPath) {
						// toInt is applied directly; there is no null branch because the field
						// cannot hold null.
						this._maxCount = haxe.lang.Runtime.toInt(value);
						if (this.maxCountChanged != null) {
							this.maxCountChanged(this._maxCount);
						}
					} else {
						throw new System.Exception("Invalid change dispatch: maxCount");
					}
					break;
				}
			case "maxOfflineTime":
				{
					if (!hasPath) {
						this._maxOfflineTime = haxe.lang.Runtime.toDouble(value);
						if (this.maxOfflineTimeChanged != null) {
							this.maxOfflineTimeChanged(this._maxOfflineTime);
						}
					} else {
						throw new System.Exception("Invalid change dispatch: maxOfflineTime");
					}
					break;
				}
			case "minCount":
				{
					if (!hasPath) {
						this._minCount = haxe.lang.Runtime.toInt(value);
						if (this.minCountChanged != null) {
							this.minCountChanged(this._minCount);
						}
					} else {
						throw new System.Exception("Invalid change dispatch: minCount");
					}
					break;
				}
			case "opponentsRequestTimeout":
				{
					if (!hasPath) {
						this._opponentsRequestTimeout = (value == null ? default(System.Nullable<int>) : (System.Nullable<int>)haxe.lang.Runtime.toInt(value));
						if (this.opponentsRequestTimeoutChanged != null) {
							this.opponentsRequestTimeoutChanged(this._opponentsRequestTimeout);
						}
					} else {
						throw new System.Exception("Invalid change dispatch: opponentsRequestTimeout");
					}
					break;
				}
			case "restrictions":
				{
					if (!hasPath) {
						this._restrictions = new EventRestrictionsDef(value);
						if (this.restrictionsChanged != null) {
							this.restrictionsChanged(this._restrictions);
						}
					} else {
						// EventRestrictionsDef.Dispatch offers the rest of the path to the
						// inherited restrictions first, and tries eventActivity only after they
						// decline.
						this.restrictions.Dispatch(path, value);
					}
					break;
				}
			case "startType":
				{
					if (!hasPath) {
						// startType is always rebuilt from the value when the whole object is
						// sent; a deeper path changes one of its own fields in place.
						this._startType = new EventParameters_startType(value);
						if (this.startTypeChanged != null) {
							this.startTypeChanged(this._startType);
						}
					} else {
						this.startType.Dispatch(path, value);
					}
					break;
				}
			default:
				{
					path.Push(field);
					return false;
				}
			}
			return true;
		}
	}
}
