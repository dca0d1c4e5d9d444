namespace lanvetor.rambo.defData {
	/// <summary>
	/// Definition of a mission, built once from dynamic data; it has no change dispatch, so its
	/// fields stay as constructed.
	/// </summary>
	public class MissionDef {
		protected System.Nullable<double> _duration;
		protected System.Collections.Generic.Dictionary<string, string> _endDialog;
		protected string _name;
		protected RestrictionsDef _restriction;
		protected ConditionDef[] _startConditions;
		protected System.Nullable<double> _startTime;
		protected string _type;
		protected int _weight;
		/// <summary>
		/// Optional fields are read only when present, so an absent duration, startTime,
		/// restriction, endDialog or startConditions stays null.
		/// </summary>
		public MissionDef(object value) {
			if (haxe.root.Reflect.hasField(value, "duration")) {
				this._duration = (System.Nullable<double>)haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "duration", 344854356, true));
			}
			if (haxe.root.Reflect.hasField(value, "endDialog")) {
				object dialogData = haxe.lang.Runtime.getField(value, "endDialog", 1897222915, true);
				System.Collections.Generic.Dictionary<string, string> dialogs = new System.Collections.Generic.Dictionary<string, string>();
				int index = 0;
				// Each key of the endDialog object becomes a dictionary entry; Add throws if the
				// same key is listed twice.
				haxe.root.Array keys = haxe.root.Reflect.fields(dialogData);
				while (index < keys.length) {
					string key = haxe.lang.Runtime.toString(keys.__get(index));
					++index;
					dialogs.Add(key, haxe.lang.Runtime.toString(haxe.root.Reflect.field(dialogData, key)));
				}
				this._endDialog = dialogs;
			}
			this._name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			if (haxe.root.Reflect.hasField(value, "restriction")) {
				// The restriction is built through ChildClassFactory by type name, so the factory
				// decides the concrete class.
				this._restriction = (RestrictionsDef)ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			if (haxe.root.Reflect.hasField(value, "startConditions")) {
				haxe.root.Array conditionsData = (haxe.root.Array)haxe.lang.Runtime.getField(value, "startConditions", 1702036858, true);
				int count = conditionsData.length;
				ConditionDef[] conditions = new ConditionDef[count];
				// Fills the array from the last element down to index 0, keeping the source order;
				// an empty list gives an empty array, not null.
				while (count-- > 0) {
					conditions[count] = new ConditionDef(conditionsData.__get(count));
				}
				this._startConditions = conditions;
			}
			if (haxe.root.Reflect.hasField(value, "startTime")) {
				this._startTime = (System.Nullable<double>)haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "startTime", 99632527, true));
			}
			this._type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			// getField_f yields a double, so the cast to int drops any fraction, e.g. 2.7 becomes
			// 2.
			this._weight = (int)haxe.lang.Runtime.getField_f(value, "weight", 27685240, true);
		}
		public int weight {
			get {
				return this._get_weight();
			}
		}
		public string type {
			get {
				return this._get_type();
			}
		}
		public System.Nullable<double> startTime {
			get {
				return this._get_startTime();
			}
		}
		public ConditionDef[] startConditions {
			get {
				return this._get_startConditions();
			}
		}
		public RestrictionsDef restriction {
			get {
				return this._get_restriction();
			}
		}
		public string name {
			get {
				return this._get_name();
			}
		}
		public System.Collections.Generic.Dictionary<string, string> endDialog {
			get {
				return this._get_endDialog();
			}
		}
		public System.Nullable<double> duration {
			get {
				return this._get_duration();
			}
		}
		protected System.Nullable<double> _get_duration() {
			return this._duration;
		}
		protected System.Collections.Generic.Dictionary<string, string> _get_endDialog() {
			return this._endDialog;
		}
		protected string _get_name() {
			return this._name;
		}
		protected RestrictionsDef _get_restriction() {
			return this._restriction;
		}
		protected ConditionDef[] _get_startConditions() {
			return this._startConditions;
		}
		protected System.Nullable<double> _get_startTime() {
			return this._startTime;
		}
		protected string _get_type() {
			return this._type;
		}
		protected int _get_weight() {
			return this._weight;
		}
	}
}
