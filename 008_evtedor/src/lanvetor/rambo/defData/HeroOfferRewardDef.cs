/*
 * Extends the common offer reward with an optional boost and a required id, both replaceable
 * through Dispatch. Dispatch first offers the change to the base class and handles it only when
 * the base declines. A boost change either replaces the whole HeroBoostData or, when the path goes
 * deeper, is forwarded into the current boost object.
 */
namespace lanvetor.rambo.defData {
	public class HeroOfferRewardDef : lanvetor.rambo.defData.CommonOfferRewardDef, global::lanvetor.rambo.gameData.IDispatcher {
		public event global::System.Action<string> idChanged;
		public event global::System.Action<lanvetor.rambo.defData.HeroBoostData> boostChanged;
		protected lanvetor.rambo.defData.HeroBoostData _boost;
		protected string _id;
		private static global::System.Collections.Generic.Dictionary<string, int> fieldIds;
		public HeroOfferRewardDef(global::System.Object value) : base(value) {
			if (global::haxe.root.Reflect.hasField(value, "boost")) {
				this._boost = (lanvetor.rambo.defData.HeroBoostData) new lanvetor.rambo.defData.HeroBoostData(global::haxe.lang.Runtime.getField(value, "boost", 922232611, true));
			}
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
		}
		public string id {
			get {
				return  this._get_id();
			}
		}
		public lanvetor.rambo.defData.HeroBoostData boost {
			get {
				return  this._get_boost();
			}
		}
		protected lanvetor.rambo.defData.HeroBoostData _get_boost() {
			return  this._boost;
		}
		protected string _get_id() {
			return  this._id;
		}
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, global::System.Object value) {
			// Base fields take precedence. This relies on the base leaving the path's top name in
			// place when it returns false.
			if (base.Dispatch(path, value)) {
				return true;
			}
			string name = path.Pop();
			if (string.Equals(name, "boost")) {
				if (!path.Count.Equals(0)) {
					// Deeper segments go to the existing boost instance. No boostChanged event is
					// raised for them, and true is returned once the change is forwarded.
					this.boost.Dispatch(path, value);
					return true;
				}
				// A null value removes the boost. Otherwise a new HeroBoostData is built from the
				// value and passed to boostChanged.
				this._boost = value == null ? null : ((lanvetor.rambo.defData.HeroBoostData) (new lanvetor.rambo.defData.HeroBoostData(value)) );
				if (this.boostChanged != null) {
					this.boostChanged(this._boost);
				}
			} else 			if (string.Equals(name, "id")) {
				if (!path.Count.Equals(0)) {
					throw new global::System.Exception("Invalid change dispatch: id");
				}
				this._id = global::haxe.lang.Runtime.toString(value);
				if (this.idChanged != null) {
					this.idChanged(this._id);
				}
			} else {
				path.Push(name);
				return false;
			}
			return true;
		}
	}
}
