/*
 * Groups up to three optional reward parts, each wrapped in its own typed class: a hero boost
 * consumable, a hero part and a resource. The constructor builds only the parts present on the
 * dynamic object and leaves the others null. Dispatch can set, replace or clear a part and raise
 * its Changed event. It can also forward a longer path into the part's own Dispatch, where the
 * leaf fields are amount plus id, defId or type.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class ContractRewardResult : IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<global::lanvetor.rambo.gameData.ContractRewardResult_resource> resourceChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.ContractRewardResult_heroPart> heroPartChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables> heroBoostConsumablesChanged;
		#pragma warning restore 109
		
		/// <summary>
		/// Any combination of the three parts may be null, depending on which fields the source
		/// object carried.
		/// </summary>
		protected ContractRewardResult_heroBoostConsumables _heroBoostConsumables;
		
		protected ContractRewardResult_heroPart _heroPart;
		
		protected ContractRewardResult_resource _resource;
		
		public ContractRewardResult_resource resource {
			get {
				return this._get_resource();
			}
			
		}
		
		public ContractRewardResult_heroPart heroPart {
			get {
				return this._get_heroPart();
			}
			
		}
		
		public ContractRewardResult_heroBoostConsumables heroBoostConsumables {
			get {
				return this._get_heroBoostConsumables();
			}
			
		}
		
		/// <summary>
		/// Each part is checked with hasField first. An object holding only resource therefore
		/// yields null heroBoostConsumables and heroPart.
		/// </summary>
		public ContractRewardResult(object value) {
			if (global::haxe.root.Reflect.hasField(value, "heroBoostConsumables")) {
				this._heroBoostConsumables = new global::lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables(global::haxe.lang.Runtime.getField(value, "heroBoostConsumables", 758636583, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = new global::lanvetor.rambo.gameData.ContractRewardResult_heroPart(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "resource")) {
				this._resource = new global::lanvetor.rambo.gameData.ContractRewardResult_resource(global::haxe.lang.Runtime.getField(value, "resource", 312499406, true));
			}
			
		}
		
		/// <summary>
		/// Pops the first name. last is true when more names follow. With none left, the named part
		/// is rebuilt from value, or cleared if value is null. With names left, they go to the
		/// existing part, so a stack with resource over amount updates resource.amount and raises
		/// only that part's amountChanged. Unknown names go back on the stack and false is
		/// returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "heroBoostConsumables":
				{
					if (!last) {
						// Rebuilding swaps in a new instance, so handlers on the old part stop
						// hearing its updates.
						this._heroBoostConsumables = ((value == null) ? default(global::lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables) : new global::lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables(value));
						if (this.heroBoostConsumablesChanged != null) {
							this.heroBoostConsumablesChanged.Invoke(this._heroBoostConsumables);
						}
						
					} else {
						this.heroBoostConsumables.Dispatch(path, value);
					}
					
					
					break;
				}
				
				
				case "heroPart":
				{
					if (!last) {
						this._heroPart = ((value == null) ? default(global::lanvetor.rambo.gameData.ContractRewardResult_heroPart) : new global::lanvetor.rambo.gameData.ContractRewardResult_heroPart(value));
						if (this.heroPartChanged != null) {
							this.heroPartChanged.Invoke(this._heroPart);
						}
						
					} else {
						this.heroPart.Dispatch(path, value);
					}
					
					
					break;
				}
				
				
				case "resource":
				{
					if (!last) {
						this._resource = ((value == null) ? default(global::lanvetor.rambo.gameData.ContractRewardResult_resource) : new global::lanvetor.rambo.gameData.ContractRewardResult_resource(value));
						if (this.resourceChanged != null) {
							this.resourceChanged.Invoke(this._resource);
						}
						
					} else {
						this.resource.Dispatch(path, value);
					}
					
					
					break;
				}
				
				
				default:
				{
					path.Push(tname);
					// Returning false with the stack restored lets the caller try the same name
					// elsewhere.
					return false;
				}
				
			}
			
			
			return true;
		}
		
		protected ContractRewardResult_heroBoostConsumables _get_heroBoostConsumables() {
			return this._heroBoostConsumables;
		}
		
		
		protected ContractRewardResult_heroPart _get_heroPart() {
			return this._heroPart;
		}
		
		
		protected ContractRewardResult_resource _get_resource() {
			return this._resource;
		}
	}
}
