/*
 * Extends UpgradesSaleCachedData with a list of blueprint id strings read from a dynamic object.
 * It layers its own Dispatch over the inherited one, so a single path can update either the
 * inherited fields or blueprints.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class CraftUpgradeSaleCachedData : global::lanvetor.rambo.gameData.UpgradesSaleCachedData, IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<string[]> blueprintsChanged;
		#pragma warning restore 109
		
		protected string[] _blueprints;
		
		public string[] blueprints {
			get {
				return this._get_blueprints();
			}
			
		}
		
		/// <summary>
		/// The base constructor runs first on the same object. Blueprints must then be a Haxe
		/// Array, filled from the end so that index order is kept.
		/// </summary>
		public CraftUpgradeSaleCachedData(object value) : base(value) {
			global::haxe.root.Array rawBlueprints = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "blueprints", 1472332224, true)) );
			int index = rawBlueprints.length;
			string[] blueprintIds = new string[index];
			while (index-- > 0) {
				blueprintIds[index] = global::haxe.lang.Runtime.toString(rawBlueprints.__get(index));
			}
			
			this._blueprints = blueprintIds;
		}
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Inherited fields get the first try. This class pops the name only when the base
			// returns false, and it relies on the base restoring the stack as the other
			// dispatchers here do.
			if (base.Dispatch(path, value)) {
				return true;
			}
			
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "blueprints":
				{
					if (!last) {
						// The whole array is rebuilt. Single entries cannot be addressed, so a
						// path continuing below blueprints throws.
						global::haxe.root.Array rawBlueprints = ((global::haxe.root.Array) (value) );
						int index = rawBlueprints.length;
						string[] blueprintIds = new string[index];
						while (index-- > 0) {
							blueprintIds[index] = global::haxe.lang.Runtime.toString(rawBlueprints.__get(index));
						}
						
						this._blueprints = blueprintIds;
						if (this.blueprintsChanged != null) {
							this.blueprintsChanged.Invoke(this._blueprints);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: blueprints");
					}
					
					
					break;
				}
				
				
				default:
				{
					path.Push(tname);
					return false;
				}
				
			}
			
			
			return true;
		}
		
		protected string[] _get_blueprints() {
			return this._blueprints;
		}
	}
}
