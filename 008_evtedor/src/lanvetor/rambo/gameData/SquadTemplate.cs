/*
 * Holds a squad template made of an optional hero id and an optional unit definition id. Both are
 * read from a raw object and updated by Dispatch, which accepts only single-name paths and raises
 * the matching Changed event after each update.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	/** <summary>
	Код сгенерирован автоматически. Кодом можно поделиться
	</summary> */
	public class SquadTemplate : global::lanvetor.rambo.gameData.IDispatcher {
		
		/// <summary>
		/// Both fields are optional; when a key is missing, the field keeps its default of null.
		/// </summary>
		public SquadTemplate(object @value){
			unchecked {
				if (global::haxe.root.Reflect.hasField(@value, "heroId")) {
					this._heroId = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(@value, "heroId", 138734197, true))) );
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "unitDefId")) {
					this._unitDefId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "unitDefId", 1443183580, true));
				}
				
			}
		}
		
		
		public event global::System.Action<string> unitDefIdChanged;
		public event global::System.Action<int?> heroIdChanged;
		
		
		protected string _unitDefId;
		public string unitDefId {
			get { return this._get_unitDefId(); }
		}
		
		
		protected int? _heroId;
		public int? heroId {
			get { return this._get_heroId(); }
		}
		
		
		/// <summary>
		/// Neither field has children, so any path longer than one name throws. An unknown name is
		/// pushed back onto the stack and false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object @value) {
			unchecked {
				string id = path.Pop();
				bool _tmp = path.Count > 0;
				switch (id) {
					case "heroId":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: heroId");
						} else {
							// A null value stores null; any other value is converted with
							// Runtime.toInt.
							this._heroId = ((@value == null)) ? ((int?) (default(int?))) : ((int?) (global::haxe.lang.Runtime.toInt(@value)) );
							if (( this.heroIdChanged != default(global::System.Action<int?>) )) {
								unchecked {
									this.heroIdChanged(this._heroId);
								}
							}
							
						}
						
					}
					break;
					
					
					case "unitDefId":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: unitDefId");
						} else {
							// A null value stores null directly; any other value is converted with
							// Runtime.toString.
							this._unitDefId = ((@value == null)) ? ((string) (default(string))) : global::haxe.lang.Runtime.toString(@value);
							if (( this.unitDefIdChanged != default(global::System.Action<string>) )) {
								unchecked {
									this.unitDefIdChanged(this._unitDefId);
								}
							}
							
						}
						
					}
					break;
					
					
					default:{
						path.Push(id);
						 return false;
					}
					
				}
				
				return true;
			}
		}
		
		
		protected int? _get_heroId() {
			unchecked {
				return this._heroId;
			}
		}
		
		
		protected string _get_unitDefId() {
			unchecked {
				return this._unitDefId;
			}
		}
		
	}
}
