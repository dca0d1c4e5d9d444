/*
 * Holds a sale-settings record made of seven optional child objects and keeps it current through
 * path-based change messages. The constructor copies whichever children the raw source object
 * carries, and any that are absent stay null. Dispatch takes a stack of field names plus a new
 * value. When only one name is left, it replaces that child and fires the child's Changed event.
 * When more names remain, it hands the rest of the path to the existing child's own Dispatch.
 * Reads go through public properties, each backed by a protected field and a protected getter.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	/** <summary>
	Код сгенерирован автоматически. Кодом можно поделиться
	</summary> */
	public class SaleTypeData : global::lanvetor.rambo.gameData.IDispatcher {
		
		/// <summary>
		/// Builds the record from a raw dynamic object. Each field is looked up by name and
		/// converted only if present. For example, a source holding just "gem" yields an instance
		/// whose other six children stay null until a later Dispatch sets them. Each child receives
		/// its raw sub-object and does its own parsing.
		/// </summary>
		public SaleTypeData(object @value){
			unchecked {
				// Presence is tested first, so an absent key leaves _chests null rather than
				// constructing a child from a missing value.
				if (global::haxe.root.Reflect.hasField(@value, "chests")) {
					this._chests = new global::lanvetor.rambo.gameData.ChestSaleCachedData(global::haxe.lang.Runtime.getField(@value, "chests", 974865042, true));
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "craft")) {
					this._craft = new global::lanvetor.rambo.gameData.CraftUpgradeSaleCachedData(global::haxe.lang.Runtime.getField(@value, "craft", 1280292000, true));
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "gem")) {
					this._gem = new global::lanvetor.rambo.gameData.GemSaleCachedData(global::haxe.lang.Runtime.getField(@value, "gem", 5144719, true));
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "products")) {
					// Unlike most children, products is created through ChildClassFactory.create
					// by its class name, and the result is cast back to ProductSaleCachedData. If
					// the factory returned an object of an incompatible type, the cast would throw
					// InvalidCastException.
					this._products = ((global::lanvetor.rambo.gameData.ProductSaleCachedData) (((global::lanvetor.rambo.gameData.ProductSaleCachedData) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.gameData.ProductSaleCachedData", global::haxe.lang.Runtime.getField(@value, "products", 1307662948, true))))) );
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "research")) {
					this._research = new global::lanvetor.rambo.gameData.ResearchSaleCachedData(global::haxe.lang.Runtime.getField(@value, "research", 1130777435, true));
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "skillRerandom")) {
					// skillRerandom is typed UpgradesSaleCachedData. Like products, it comes from
					// ChildClassFactory by class name rather than a direct constructor call, so
					// whatever the factory returns for that name must be assignable to
					// UpgradesSaleCachedData.
					this._skillRerandom = ((global::lanvetor.rambo.gameData.UpgradesSaleCachedData) (((global::lanvetor.rambo.gameData.UpgradesSaleCachedData) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.gameData.UpgradesSaleCachedData", global::haxe.lang.Runtime.getField(@value, "skillRerandom", 984062119, true))))) );
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "upgrades")) {
					this._upgrades = new global::lanvetor.rambo.gameData.MapItemUpgradeSaleCachedData(global::haxe.lang.Runtime.getField(@value, "upgrades", 1749832791, true));
				}
				
			}
		}
		#pragma warning restore 105
		
		
		/// <summary>
		/// There is one event per field. Dispatch raises each only when that field itself is
		/// replaced, passing the new value, which may be null. Changes routed into a child's own
		/// Dispatch do not raise these events here.
		/// </summary>
		public event global::System.Action<global::lanvetor.rambo.gameData.MapItemUpgradeSaleCachedData> upgradesChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.UpgradesSaleCachedData> skillRerandomChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.ResearchSaleCachedData> researchChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.ProductSaleCachedData> productsChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.GemSaleCachedData> gemChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.CraftUpgradeSaleCachedData> craftChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.ChestSaleCachedData> chestsChanged;
		
		
		/// <summary>
		/// Backing fields are protected, so a subclass can read or set them directly. The public
		/// properties reach them through the protected _get_ methods.
		/// </summary>
		protected global::lanvetor.rambo.gameData.ChestSaleCachedData _chests;
		public global::lanvetor.rambo.gameData.ChestSaleCachedData chests {
			get { return this._get_chests(); }
		}
		
		
		protected global::lanvetor.rambo.gameData.CraftUpgradeSaleCachedData _craft;
		public global::lanvetor.rambo.gameData.CraftUpgradeSaleCachedData craft {
			get { return this._get_craft(); }
		}
		
		
		protected global::lanvetor.rambo.gameData.GemSaleCachedData _gem;
		public global::lanvetor.rambo.gameData.GemSaleCachedData gem {
			get { return this._get_gem(); }
		}
		
		
		protected global::lanvetor.rambo.gameData.ProductSaleCachedData _products;
		public global::lanvetor.rambo.gameData.ProductSaleCachedData products {
			get { return this._get_products(); }
		}
		
		
		protected global::lanvetor.rambo.gameData.ResearchSaleCachedData _research;
		public global::lanvetor.rambo.gameData.ResearchSaleCachedData research {
			get { return this._get_research(); }
		}
		
		
		protected global::lanvetor.rambo.gameData.UpgradesSaleCachedData _skillRerandom;
		public global::lanvetor.rambo.gameData.UpgradesSaleCachedData skillRerandom {
			get { return this._get_skillRerandom(); }
		}
		
		
		protected global::lanvetor.rambo.gameData.MapItemUpgradeSaleCachedData _upgrades;
		public global::lanvetor.rambo.gameData.MapItemUpgradeSaleCachedData upgrades {
			get { return this._get_upgrades(); }
		}
		
		
		/// <summary>
		/// Applies one change message. The stack's top is the name of a field on this object, and
		/// anything below it is the path inside that child. Example: a stack with "gem" on top of
		/// "x" pops "gem", sees one name left, and calls gem.Dispatch with the stack now holding
		/// only "x". A stack holding just "gem" replaces _gem and raises gemChanged. Returns true
		/// when the name matched one of the seven fields and false otherwise.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object @value) {
			unchecked {
				// The stack must not be empty, because Stack.Pop throws InvalidOperationException
				// on an empty stack.
				string id = path.Pop();
				// Computed after the pop, so it tells whether this name was the last one in the
				// path (false) or the start of a nested path (true).
				bool _tmp = path.Count > 0;
				switch (id) {
					case "chests":{
						if (_tmp) {
							// The existing child must already be set; a null _chests makes this
							// call throw NullReferenceException. The child's return value is not
							// checked, so this method returns true whatever the child did with the
							// rest of the path.
							this.chests.Dispatch(path, @value);
						} else {
							// A null value clears the child. Any other value is parsed into a
							// fresh instance, so handlers attached to the previous child's events
							// no longer see later changes.
							this._chests = ((@value == null)) ? ((global::lanvetor.rambo.gameData.ChestSaleCachedData) (default(global::lanvetor.rambo.gameData.ChestSaleCachedData))) : new global::lanvetor.rambo.gameData.ChestSaleCachedData(@value);
							// The event fires after the field is assigned, so a handler reading
							// chests sees the new value. The null check skips the call when nobody
							// has subscribed.
							if (( this.chestsChanged != default(global::System.Action<global::lanvetor.rambo.gameData.ChestSaleCachedData>) )) {
								unchecked {
									this.chestsChanged(this._chests);
								}
							}
							
						}
						
					}
					break;
					
					
					case "craft":{
						if (_tmp) {
							this.craft.Dispatch(path, @value);
						} else {
							this._craft = ((@value == null)) ? ((global::lanvetor.rambo.gameData.CraftUpgradeSaleCachedData) (default(global::lanvetor.rambo.gameData.CraftUpgradeSaleCachedData))) : new global::lanvetor.rambo.gameData.CraftUpgradeSaleCachedData(@value);
							if (( this.craftChanged != default(global::System.Action<global::lanvetor.rambo.gameData.CraftUpgradeSaleCachedData>) )) {
								unchecked {
									this.craftChanged(this._craft);
								}
							}
							
						}
						
					}
					break;
					
					
					case "gem":{
						if (_tmp) {
							this.gem.Dispatch(path, @value);
						} else {
							this._gem = ((@value == null)) ? ((global::lanvetor.rambo.gameData.GemSaleCachedData) (default(global::lanvetor.rambo.gameData.GemSaleCachedData))) : new global::lanvetor.rambo.gameData.GemSaleCachedData(@value);
							if (( this.gemChanged != default(global::System.Action<global::lanvetor.rambo.gameData.GemSaleCachedData>) )) {
								unchecked {
									this.gemChanged(this._gem);
								}
							}
							
						}
						
					}
					break;
					
					
					case "products":{
						if (_tmp) {
							this.products.Dispatch(path, @value);
						} else {
							// Replacement uses the same ChildClassFactory path as the constructor,
							// so products is built the same way on the initial load and on later
							// updates.
							this._products = ((@value == null)) ? ((global::lanvetor.rambo.gameData.ProductSaleCachedData) (default(global::lanvetor.rambo.gameData.ProductSaleCachedData))) : ((global::lanvetor.rambo.gameData.ProductSaleCachedData) (((global::lanvetor.rambo.gameData.ProductSaleCachedData) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.gameData.ProductSaleCachedData", @value)))) );
							if (( this.productsChanged != default(global::System.Action<global::lanvetor.rambo.gameData.ProductSaleCachedData>) )) {
								unchecked {
									this.productsChanged(this._products);
								}
							}
							
						}
						
					}
					break;
					
					
					case "research":{
						if (_tmp) {
							this.research.Dispatch(path, @value);
						} else {
							this._research = ((@value == null)) ? ((global::lanvetor.rambo.gameData.ResearchSaleCachedData) (default(global::lanvetor.rambo.gameData.ResearchSaleCachedData))) : new global::lanvetor.rambo.gameData.ResearchSaleCachedData(@value);
							if (( this.researchChanged != default(global::System.Action<global::lanvetor.rambo.gameData.ResearchSaleCachedData>) )) {
								unchecked {
									this.researchChanged(this._research);
								}
							}
							
						}
						
					}
					break;
					
					
					case "skillRerandom":{
						if (_tmp) {
							this.skillRerandom.Dispatch(path, @value);
						} else {
							// Uses the same factory-based construction as the constructor does for
							// skillRerandom; a null value stores null.
							this._skillRerandom = ((@value == null)) ? ((global::lanvetor.rambo.gameData.UpgradesSaleCachedData) (default(global::lanvetor.rambo.gameData.UpgradesSaleCachedData))) : ((global::lanvetor.rambo.gameData.UpgradesSaleCachedData) (((global::lanvetor.rambo.gameData.UpgradesSaleCachedData) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.gameData.UpgradesSaleCachedData", @value)))) );
							if (( this.skillRerandomChanged != default(global::System.Action<global::lanvetor.rambo.gameData.UpgradesSaleCachedData>) )) {
								unchecked {
									this.skillRerandomChanged(this._skillRerandom);
								}
							}
							
						}
						
					}
					break;
					
					
					case "upgrades":{
						if (_tmp) {
							this.upgrades.Dispatch(path, @value);
						} else {
							this._upgrades = ((@value == null)) ? ((global::lanvetor.rambo.gameData.MapItemUpgradeSaleCachedData) (default(global::lanvetor.rambo.gameData.MapItemUpgradeSaleCachedData))) : new global::lanvetor.rambo.gameData.MapItemUpgradeSaleCachedData(@value);
							if (( this.upgradesChanged != default(global::System.Action<global::lanvetor.rambo.gameData.MapItemUpgradeSaleCachedData>) )) {
								unchecked {
									this.upgradesChanged(this._upgrades);
								}
							}
							
						}
						
					}
					break;
					
					
					default:{
						// An unknown name is pushed back, so the caller gets the stack unchanged
						// together with the false result.
						path.Push(id);
						 return false;
					}
					
				}
				
				// Reached only after one of the seven named cases has handled the message.
				return true;
			}
		}
		
		
		/// <summary>
		/// The getters return the backing field as is, with no lazy creation, so a child never set
		/// by the constructor or Dispatch reads as null.
		/// </summary>
		protected global::lanvetor.rambo.gameData.ChestSaleCachedData _get_chests() {
			unchecked {
				return this._chests;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.CraftUpgradeSaleCachedData _get_craft() {
			unchecked {
				return this._craft;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.GemSaleCachedData _get_gem() {
			unchecked {
				return this._gem;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.ProductSaleCachedData _get_products() {
			unchecked {
				return this._products;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.ResearchSaleCachedData _get_research() {
			unchecked {
				return this._research;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.UpgradesSaleCachedData _get_skillRerandom() {
			unchecked {
				return this._skillRerandom;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.MapItemUpgradeSaleCachedData _get_upgrades() {
			unchecked {
				return this._upgrades;
			}
		}
		
	}
}
