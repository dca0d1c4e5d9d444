/*
 * Holds an optional hero id and a required level, and accepts later changes through Dispatch.
 * Dispatch takes a path stack whose top element names the field to change. A matched field is
 * overwritten and its change event is raised with the new value. An unknown name is pushed back
 * and false is returned, so the caller can route the change elsewhere.
 */
namespace lanvetor.rambo.defData {
	public class HeroLevelRestrictionDef : global::lanvetor.rambo.gameData.IDispatcher {
		public event global::System.Action<int> levelChanged;
		public event global::System.Action<int?> heroIdChanged;
		protected int? _heroId;
		protected int _level;
		private static global::System.Collections.Generic.Dictionary<string, int> fieldIds;
		public HeroLevelRestrictionDef(global::System.Object value) {
			if (global::haxe.root.Reflect.hasField(value, "heroId")) {
				this._heroId = ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "heroId", 138734197, true)));
			}
			this._level = (int) global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true);
		}
		public int level {
			get {
				return  this._get_level();
			}
		}
		public int? heroId {
			get {
				return  this._get_heroId();
			}
		}
		protected int? _get_heroId() {
			return  this._heroId;
		}
		protected int _get_level() {
			return  this._level;
		}
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, global::System.Object value) {
			// Stack.Pop throws InvalidOperationException on an empty stack, so callers must pass
			// at least one name.
			string name = path.Pop();
			if (string.Equals(name, "heroId")) {
				// Both fields are leaves: any name left beneath them in the path marks the change
				// as malformed and throws.
				if (!path.Count.Equals(0)) {
					throw new global::System.Exception("Invalid change dispatch: heroId");
				}
				// A null value clears heroId back to the absent state. The field is stored before
				// the event fires, so handlers reading heroId see the new value.
				this._heroId = value == null ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value));
				if (this.heroIdChanged != null) {
					this.heroIdChanged(this._heroId);
				}
			} else 			if (string.Equals(name, "level")) {
				if (!path.Count.Equals(0)) {
					throw new global::System.Exception("Invalid change dispatch: level");
				}
				this._level = ((int) global::haxe.lang.Runtime.toInt(value));
				if (this.levelChanged != null) {
					this.levelChanged(this._level);
				}
			} else {
				path.Push(name);
				return false;
			}
			return true;
		}
	}
}
