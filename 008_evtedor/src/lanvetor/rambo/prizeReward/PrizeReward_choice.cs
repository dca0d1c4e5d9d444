/*
 * Holds one prize choice as five optional slots: chest, hero boost consumable, hero parts, a
 * random hero parts number and a resource. The constructor fills only the slots present in value.
 * Dispatch then keeps them current from key-path changes. A path ending at a slot replaces that
 * slot, or clears it when value is null, and raises the slot's event. A longer path is passed to
 * the slot's own object, except for randomHeroParts, which is a plain number and throws.
 */
namespace lanvetor.rambo.prizeReward {
	public class PrizeReward_choice : global::lanvetor.rambo.gameData.IDispatcher {
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_chest _chest;
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_heroBoostConsumable _heroBoostConsumable;
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_heroParts _heroParts;
		
		/// <summary>
		/// Nullable, so an absent or cleared count differs from zero.
		/// </summary>
		protected System.Nullable<int> _randomHeroParts;
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_resource _resource;
		
		/// <summary>
		/// Slots missing from value stay null; nothing here limits how many slots are set at once.
		/// </summary>
		public PrizeReward_choice(object value) {
			if(haxe.root.Reflect.hasField(value, "chest")) {
				this._chest = new lanvetor.rambo.prizeReward.PrizeReward_choice_chest(haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "heroBoostConsumable")) {
				this._heroBoostConsumable = new lanvetor.rambo.prizeReward.PrizeReward_choice_heroBoostConsumable(haxe.lang.Runtime.getField(value, "heroBoostConsumable", 1380487884, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "heroParts")) {
				this._heroParts = new lanvetor.rambo.prizeReward.PrizeReward_choice_heroParts(haxe.lang.Runtime.getField(value, "heroParts", 2041093830, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "randomHeroParts")) {
				this._randomHeroParts = (int) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "randomHeroParts", 517440579, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "resource")) {
				this._resource = new lanvetor.rambo.prizeReward.PrizeReward_choice_resource(haxe.lang.Runtime.getField(value, "resource", 312499406, true));
			}
			
		}
		
		/// <summary>
		/// Each event is raised after its field is written, only when a handler is attached, and on
		/// every dispatch to that key even if the value is unchanged.
		/// </summary>
		public event System.Action<lanvetor.rambo.prizeReward.PrizeReward_choice_resource> resourceChanged;
		
		public event System.Action<System.Nullable<int>> randomHeroPartsChanged;
		
		public event System.Action<lanvetor.rambo.prizeReward.PrizeReward_choice_heroParts> heroPartsChanged;
		
		public event System.Action<lanvetor.rambo.prizeReward.PrizeReward_choice_heroBoostConsumable> heroBoostConsumableChanged;
		
		public event System.Action<lanvetor.rambo.prizeReward.PrizeReward_choice_chest> chestChanged;
		
		public lanvetor.rambo.prizeReward.PrizeReward_choice_resource resource { get {
			return this._get_resource();
		} }
		
		public System.Nullable<int> randomHeroParts { get {
			return this._get_randomHeroParts();
		} }
		
		public lanvetor.rambo.prizeReward.PrizeReward_choice_heroParts heroParts { get {
			return this._get_heroParts();
		} }
		
		public lanvetor.rambo.prizeReward.PrizeReward_choice_heroBoostConsumable heroBoostConsumable { get {
			return this._get_heroBoostConsumable();
		} }
		
		public lanvetor.rambo.prizeReward.PrizeReward_choice_chest chest { get {
			return this._get_chest();
		} }
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_chest _get_chest() {
			return this._chest;
		}
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_heroBoostConsumable _get_heroBoostConsumable() {
			return this._heroBoostConsumable;
		}
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_heroParts _get_heroParts() {
			return this._heroParts;
		}
		
		protected System.Nullable<int> _get_randomHeroParts() {
			return this._randomHeroParts;
		}
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_resource _get_resource() {
			return this._resource;
		}
		
		/// <summary>
		/// The top of path is the outermost remaining key; hasMore tells whether that key names the
		/// slot itself or something inside it.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool hasMore = (path.Count > 0);
			switch (key) {
				case "chest":
				{
					if ((!hasMore)) {
						// A null value clears the slot instead of building an object, so
						// chestChanged can be raised with null and handlers need to accept it.
						this._chest = value == null ? null : (new lanvetor.rambo.prizeReward.PrizeReward_choice_chest(value));
						if ((this.chestChanged != null)) {
							this.chestChanged(this._chest);
						}
					} else {
						// The rest of the path goes to the chest object already held, so the slot
						// must be set before a change inside it arrives.
						this.chest.Dispatch(path, value);
					}
					break;
				}
				
				
				// Same replace-or-clear and forwarding rules as chest, for the hero boost
				// consumable slot.
				case "heroBoostConsumable":
				{
					if ((!hasMore)) {
						this._heroBoostConsumable = value == null ? null : (new lanvetor.rambo.prizeReward.PrizeReward_choice_heroBoostConsumable(value));
						if ((this.heroBoostConsumableChanged != null)) {
							this.heroBoostConsumableChanged(this._heroBoostConsumable);
						}
					} else {
						this.heroBoostConsumable.Dispatch(path, value);
					}
					break;
				}
				
				
				// Same replace-or-clear and forwarding rules as chest, for the hero parts slot.
				case "heroParts":
				{
					if ((!hasMore)) {
						this._heroParts = value == null ? null : (new lanvetor.rambo.prizeReward.PrizeReward_choice_heroParts(value));
						if ((this.heroPartsChanged != null)) {
							this.heroPartsChanged(this._heroParts);
						}
					} else {
						this.heroParts.Dispatch(path, value);
					}
					break;
				}
				
				
				case "randomHeroParts":
				{
					if ((!hasMore)) {
						// Null maps to no value; anything else goes through the runtime's int
						// conversion, e.g. 4 stores 4 and raises randomHeroPartsChanged with 4.
						this._randomHeroParts = value == null ? default(System.Nullable<int>) : ((int) haxe.lang.Runtime.toInt(value));
						if ((this.randomHeroPartsChanged != null)) {
							this.randomHeroPartsChanged(this._randomHeroParts);
						}
					} else {
						// randomHeroParts has no members of its own, so a path continuing below it
						// can't be applied.
						throw new global::System.Exception("Invalid change dispatch: randomHeroParts");
					}
					break;
				}
				
				
				// Same replace-or-clear and forwarding rules as chest, for the resource slot.
				case "resource":
				{
					if ((!hasMore)) {
						this._resource = value == null ? null : (new lanvetor.rambo.prizeReward.PrizeReward_choice_resource(value));
						if ((this.resourceChanged != null)) {
							this.resourceChanged(this._resource);
						}
					} else {
						this.resource.Dispatch(path, value);
					}
					break;
				}
				
				
				default:
				{
					// An unknown key is pushed back so the caller gets the stack unchanged along
					// with false.
					path.Push(key);
					return false;
				}
				
			}
			
			// True means this object took the key, either by setting a slot or by passing the rest
			// of the path on.
			return true;
		}
		
	}
}
