/*
 * Holds a hero boost consumable's id and count. Both are required in the constructor and later
 * updated one at a time by Dispatch, which writes the field and then raises its event when a
 * handler is attached. Both fields are leaves: a deeper path throws, and an unknown key is
 * returned to the stack with false.
 */
namespace lanvetor.rambo.prizeReward {
	public class PrizeReward_choice_heroBoostConsumable : global::lanvetor.rambo.gameData.IDispatcher {
		protected int _count;
		
		protected string _id;
		
		public PrizeReward_choice_heroBoostConsumable(object value) {
			this._count = (int) haxe.lang.Runtime.getField_f(value, "count", 1248019663, true);
			this._id = (string) haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
		}
		
		public event System.Action<string> idChanged;
		
		public event System.Action<int> countChanged;
		
		public string id { get {
			return this._get_id();
		} }
		
		public int count { get {
			return this._get_count();
		} }
		
		protected int _get_count() {
			return this._count;
		}
		
		protected string _get_id() {
			return this._id;
		}
		
		/// <summary>
		/// Pops one key; hasMore true on count or id means the path reaches below a leaf, which is
		/// rejected with an exception.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool hasMore = (path.Count > 0);
			switch (key) {
				case "count":
				{
					if ((!hasMore)) {
						// Example: value 2 sets count to 2 and countChanged receives 2, whatever
						// the old count was.
						this._count = (int) haxe.lang.Runtime.toInt(value);
						if ((this.countChanged != null)) {
							this.countChanged(this._count);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: count");
					}
					break;
				}
				
				
				case "id":
				{
					if ((!hasMore)) {
						this._id = (string) haxe.lang.Runtime.toString(value);
						if ((this.idChanged != null)) {
							this.idChanged(this._id);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: id");
					}
					break;
				}
				
				
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
