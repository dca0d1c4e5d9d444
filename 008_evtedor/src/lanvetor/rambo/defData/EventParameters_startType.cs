/*
 * Describes how an event starts through two optional parts, a nullable explicit flag and a regular
 * start description, each null when absent from the input. Dispatch follows the same path protocol
 * that EventParameters uses when it forwards startType changes here. A final name sets the part
 * and raises its event, a deeper path under regular goes on to that object, and explicit rejects
 * deeper paths with an exception.
 */
namespace lanvetor.rambo.defData {
	public class EventParameters_startType : lanvetor.rambo.gameData.IDispatcher{
		protected System.Nullable<bool> _explicit;
		protected RegularStartType _regular;
		public EventParameters_startType(object value) {
			if (haxe.root.Reflect.hasField(value, "explicit")) {
				this._explicit = (System.Nullable<bool>)haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "explicit", 1273537268, true));
			}
			if (haxe.root.Reflect.hasField(value, "regular")) {
				this._regular = new RegularStartType(haxe.lang.Runtime.getField(value, "regular", 42488412, true));
			}
		}
		public event System.Action<RegularStartType> regularChanged;
		public event System.Action<System.Nullable<bool>> explicitChanged;
		public RegularStartType regular {
			get {
				return this._get_regular();
			}
		}
		public System.Nullable<bool> @explicit {
			get {
				return this._get_explicit();
			}
		}
		protected System.Nullable<bool> _get_explicit() {
			return this._explicit;
		}
		protected RegularStartType _get_regular() {
			return this._regular;
		}
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value) {
			string field = path.Pop();
			bool hasPath = path.Count > 0;
			switch (field) {
			case "explicit":
				{
					if (!hasPath) {
						// A null value leaves the flag null rather than converting it to false, so
						// an unset flag stays distinct from an explicit false.
						this._explicit = (value == null ? default(System.Nullable<bool>) : (System.Nullable<bool>)haxe.lang.Runtime.toBool(value));
						if (this.explicitChanged != null) {
							this.explicitChanged(this._explicit);
						}
					} else {
						throw new System.Exception("Invalid change dispatch: explicit");
					}
					break;
				}
			case "regular":
				{
					if (!hasPath) {
						// Clearing regular to null means a later deeper path under regular needs a
						// whole new regular value set first.
						this._regular = (value == null ? null : new RegularStartType(value));
						if (this.regularChanged != null) {
							this.regularChanged(this._regular);
						}
					} else {
						this.regular.Dispatch(path, value);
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
