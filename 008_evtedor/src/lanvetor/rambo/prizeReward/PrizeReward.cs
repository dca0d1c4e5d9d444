/*
 * Holds a prize reward's choice and keeps it current by applying changes addressed with a stack of
 * keys. Dispatch pops the top key. The choice is either replaced wholesale, raising choiceChanged,
 * or given the rest of the path. When a key can't be resolved it is pushed back, so a false result
 * leaves the stack as the caller passed it.
 */
namespace lanvetor.rambo.prizeReward {
	public class PrizeReward : global::lanvetor.rambo.gameData.IDispatcher {
		protected lanvetor.rambo.prizeReward.PrizeReward_choice _choice;
		
		public PrizeReward(object value) {
			// The choice object is always built here, without a hasField check.
			this._choice = new lanvetor.rambo.prizeReward.PrizeReward_choice(haxe.lang.Runtime.getField(value, "choice", 1085259617, true));
		}
		
		public event System.Action<lanvetor.rambo.prizeReward.PrizeReward_choice> choiceChanged;
		
		public lanvetor.rambo.prizeReward.PrizeReward_choice choice { get {
			return this._get_choice();
		} }
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice _get_choice() {
			return this._choice;
		}
		
		/// <summary>
		/// Example: a stack with choice on top, then chest, then count, and value 3. Choice is
		/// popped with keys left, chest is popped by the choice object, and count is set to 3 on
		/// the chest, raising countChanged.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool hasMore = (path.Count > 0);
			// A full replacement of choice is applied here. A deeper path under choice is
			// forwarded to the choice object.
			if ((key == "choice")) {
				if ((!hasMore)) {
					this._choice = new lanvetor.rambo.prizeReward.PrizeReward_choice(value);
					if ((this.choiceChanged != null)) {
						this.choiceChanged(this._choice);
					}
				} else {
					if ((!this._choice.Dispatch(path, value))) {
						// The choice object has already restored its own key, so pushing choice
						// back returns the whole stack to its state on entry.
						path.Push(key);
						return false;
					}
				}
			} else {
				path.Push(key);
				return false;
			}
			return true;
		}
		
	}
}
