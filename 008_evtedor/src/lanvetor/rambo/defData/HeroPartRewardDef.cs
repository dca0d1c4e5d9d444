/*
 * Holds a hero part reward as a defId with required min and max amounts, and lets each one be
 * replaced through Dispatch. Dispatch pops the top path name. For defId, max or min with nothing
 * beneath it, it stores the converted value and raises that field's event. Any other name goes
 * back on the stack and the method returns false.
 */
namespace lanvetor.rambo.defData {
	public class HeroPartRewardDef : global::lanvetor.rambo.gameData.IDispatcher {
		public event global::System.Action<int> minChanged;
		public event global::System.Action<int> maxChanged;
		public event global::System.Action<string> defIdChanged;
		protected string _defId;
		protected int _max;
		protected int _min;
		private static global::System.Collections.Generic.Dictionary<string, int> fieldIds;
		public HeroPartRewardDef(global::System.Object value) {
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			// Both bounds are read as doubles and truncated, so 4.9 becomes 4.
			this._max = (int) global::haxe.lang.Runtime.getField_f(value, "max", 5442212, true);
			this._min = (int) global::haxe.lang.Runtime.getField_f(value, "min", 5443986, true);
		}
		public int min {
			get {
				return  this._get_min();
			}
		}
		public int max {
			get {
				return  this._get_max();
			}
		}
		public string defId {
			get {
				return  this._get_defId();
			}
		}
		protected string _get_defId() {
			return  this._defId;
		}
		protected int _get_max() {
			return  this._max;
		}
		protected int _get_min() {
			return  this._min;
		}
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, global::System.Object value) {
			// Pop throws InvalidOperationException when the path is empty.
			string name = path.Pop();
			if (string.Equals(name, "defId")) {
				if (!path.Count.Equals(0)) {
					throw new global::System.Exception("Invalid change dispatch: defId");
				}
				this._defId = global::haxe.lang.Runtime.toString(value);
				if (this.defIdChanged != null) {
					this.defIdChanged(this._defId);
				}
			} else 			if (string.Equals(name, "max")) {
				if (!path.Count.Equals(0)) {
					throw new global::System.Exception("Invalid change dispatch: max");
				}
				// The incoming value is converted with toInt and stored before maxChanged fires,
				// so handlers reading max see the new amount.
				this._max = ((int) global::haxe.lang.Runtime.toInt(value));
				if (this.maxChanged != null) {
					this.maxChanged(this._max);
				}
			} else 			if (string.Equals(name, "min")) {
				if (!path.Count.Equals(0)) {
					throw new global::System.Exception("Invalid change dispatch: min");
				}
				this._min = ((int) global::haxe.lang.Runtime.toInt(value));
				if (this.minChanged != null) {
					this.minChanged(this._min);
				}
			} else {
				// Restores the popped name so the stack is unchanged for whoever tries next.
				path.Push(name);
				return false;
			}
			return true;
		}
	}
}
