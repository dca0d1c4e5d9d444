/*
 * Adds an optional eventActivity number to the general restrictions; it is null when the input
 * lacks the field. Dispatch offers each change to the inherited restrictions first and handles
 * eventActivity itself only when the base returns false. Any other name is pushed back and false
 * is returned.
 */
namespace lanvetor.rambo.defData {
	public class EventRestrictionsDef : lanvetor.rambo.defData.RestrictionsDef, lanvetor.rambo.gameData.IDispatcher{
		protected System.Nullable<double> _eventActivity;
		public EventRestrictionsDef(object value) : base(value) {
			if (haxe.root.Reflect.hasField(value, "eventActivity")) {
				this._eventActivity = (System.Nullable<double>)haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "eventActivity", 531979273, true));
			}
		}
		public event System.Action<System.Nullable<double>> eventActivityChanged;
		public System.Nullable<double> eventActivity {
			get {
				return this._get_eventActivity();
			}
		}
		protected System.Nullable<double> _get_eventActivity() {
			return this._eventActivity;
		}
		public override bool Dispatch(System.Collections.Generic.Stack<string> path, object value) {
			// Depends on the base leaving the field name on top of path when it declines, because
			// that name is popped again below.
			if (base.Dispatch(path, value)) {
				return true;
			} else {
				string field = path.Pop();
				bool hasPath = path.Count > 0;
				if (field == "eventActivity") {
					if (!hasPath) {
						this._eventActivity = (value == null ? default(System.Nullable<double>) : (System.Nullable<double>)haxe.lang.Runtime.toDouble(value));
						if (this.eventActivityChanged != null) {
							this.eventActivityChanged(this._eventActivity);
						}
					} else {
						throw new System.Exception("Invalid change dispatch: eventActivity");
					}
				} else {
					path.Push(field);
					return false;
				}
			}
			return true;
		}
	}
}
