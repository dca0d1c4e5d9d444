/*
 * Describes a contract by its type string, its icon string and a nested ContractLevelInfo, all
 * read from a dynamic object at construction. Dispatch either overwrites one of these and raises
 * its Changed event, or passes a longer path under levelInfo down to that object's own Dispatch.
 * None of the three fields is checked for presence before reading.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class ContractData : IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<global::lanvetor.rambo.gameData.ContractLevelInfo> levelInfoChanged;
		public event global::System.Action<string> iconChanged;
		public event global::System.Action<string> contractTypeChanged;
		#pragma warning restore 109
		
		protected string _contractType;
		
		protected string _icon;
		
		/// <summary>
		/// Replaced wholesale when levelInfo itself is dispatched, so handlers attached to the
		/// previous ContractLevelInfo stop receiving its events.
		/// </summary>
		protected ContractLevelInfo _levelInfo;
		
		public ContractLevelInfo levelInfo {
			get {
				return this._get_levelInfo();
			}
			
		}
		
		public string icon {
			get {
				return this._get_icon();
			}
			
		}
		
		public string contractType {
			get {
				return this._get_contractType();
			}
			
		}
		
		public ContractData(object value) {
			this._contractType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "contractType", 1420160748, true));
			this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			this._levelInfo = new global::lanvetor.rambo.gameData.ContractLevelInfo(global::haxe.lang.Runtime.getField(value, "levelInfo", 2072677394, true));
		}
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "contractType":
				{
					if (!last) {
						this._contractType = global::haxe.lang.Runtime.toString(value);
						if (this.contractTypeChanged != null) {
							this.contractTypeChanged.Invoke(this._contractType);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: contractType");
					}
					
					
					break;
				}
				
				
				case "icon":
				{
					if (!last) {
						this._icon = global::haxe.lang.Runtime.toString(value);
						if (this.iconChanged != null) {
							this.iconChanged.Invoke(this._icon);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: icon");
					}
					
					
					break;
				}
				
				
				case "levelInfo":
				{
					if (!last) {
						// Unlike the optional nested fields of the other classes, a null value is
						// not special-cased here and goes straight to the ContractLevelInfo
						// constructor.
						this._levelInfo = new global::lanvetor.rambo.gameData.ContractLevelInfo(value);
						if (this.levelInfoChanged != null) {
							this.levelInfoChanged.Invoke(this._levelInfo);
						}
						
					} else {
						// A deeper path, such as levelInfo then duration, reaches the current
						// instance without raising levelInfoChanged.
						this.levelInfo.Dispatch(path, value);
					}
					
					
					break;
				}
				
				
				default:
				{
					path.Push(tname);
					// Pushing the name back leaves the stack as it was for the caller.
					return false;
				}
				
			}
			
			
			return true;
		}
		
		protected string _get_contractType() {
			return this._contractType;
		}
		
		
		protected string _get_icon() {
			return this._icon;
		}
		
		
		protected ContractLevelInfo _get_levelInfo() {
			return this._levelInfo;
		}
	}
}
