/*
 * Pairs an optional ContractData with an optional ContractState for one slot, building each only
 * when it is present on the dynamic object. Dispatch replaces or clears either part and raises
 * dataChanged or stateChanged, or it routes a deeper path into the part's own Dispatch. An object
 * with neither field gives a slot whose data and state are both null.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class ContractSlotData : IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<global::lanvetor.rambo.gameData.ContractState> stateChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.ContractData> dataChanged;
		#pragma warning restore 109
		
		protected ContractData _data;
		
		protected ContractState _state;
		
		public ContractState state {
			get {
				return this._get_state();
			}
			
		}
		
		public ContractData data {
			get {
				return this._get_data();
			}
			
		}
		
		public ContractSlotData(object value) {
			// Missing fields are skipped rather than read, which leaves the corresponding property
			// null.
			if (global::haxe.root.Reflect.hasField(value, "data")) {
				this._data = new global::lanvetor.rambo.gameData.ContractData(global::haxe.lang.Runtime.getField(value, "data", 1113806378, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "state")) {
				this._state = new global::lanvetor.rambo.gameData.ContractState(global::haxe.lang.Runtime.getField(value, "state", 67859985, true));
			}
			
		}
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "data":
				{
					if (!last) {
						// A null value empties the data part. Any other value builds a fresh
						// ContractData, dropping the old instance together with its subscribers.
						this._data = ((value == null) ? default(global::lanvetor.rambo.gameData.ContractData) : new global::lanvetor.rambo.gameData.ContractData(value));
						if (this.dataChanged != null) {
							this.dataChanged.Invoke(this._data);
						}
						
					} else {
						// A path such as data then icon updates the existing ContractData without
						// raising dataChanged.
						this.data.Dispatch(path, value);
					}
					
					
					break;
				}
				
				
				case "state":
				{
					if (!last) {
						// Handled like data: null clears the state, and any other value builds a
						// new ContractState.
						this._state = ((value == null) ? default(global::lanvetor.rambo.gameData.ContractState) : new global::lanvetor.rambo.gameData.ContractState(value));
						if (this.stateChanged != null) {
							this.stateChanged.Invoke(this._state);
						}
						
					} else {
						this.state.Dispatch(path, value);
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
		
		protected ContractData _get_data() {
			return this._data;
		}
		
		
		protected ContractState _get_state() {
			return this._state;
		}
	}
}
