/*
 * Holds one slot entry: an optional ability child and two string fields, state and type, updated
 * from path-based change messages. The constructor reads ability only if present but reads state
 * and type unconditionally. Dispatch replaces one field and raises its Changed event, and it
 * forwards deeper paths only into ability.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	/** <summary>
	Код сгенерирован автоматически. Кодом можно поделиться
	</summary> */
	public class SlotAbilityItem : global::lanvetor.rambo.gameData.IDispatcher {
		
		/// <summary>
		/// state and type are converted with Runtime.toString without a presence test, so they are
		/// never skipped the way an absent ability is.
		/// </summary>
		public SlotAbilityItem(object @value){
			unchecked {
				if (global::haxe.root.Reflect.hasField(@value, "ability")) {
					this._ability = new global::lanvetor.rambo.gameData.HeroAbilityData(global::haxe.lang.Runtime.getField(@value, "ability", 761356714, true));
				}
				
				this._state = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "state", 67859985, true));
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "type", 1292432058, true));
			}
		}
		#pragma warning restore 105
		
		
		public event global::System.Action<global::lanvetor.rambo.gameData.HeroAbilityData> abilityChanged;
		public event global::System.Action<string> stateChanged;
		public event global::System.Action<string> typeChanged;
		
		
		protected global::lanvetor.rambo.gameData.HeroAbilityData _ability;
		public global::lanvetor.rambo.gameData.HeroAbilityData ability {
			get { return this._get_ability(); }
		}
		
		
		protected string _state;
		public string state {
			get { return this._get_state(); }
		}
		
		
		protected string _type;
		public string type {
			get { return this._get_type(); }
		}
		
		
		/// <summary>
		/// Pops the field name. Only ability can take a nested path, which is passed to the
		/// existing HeroAbilityData, so _ability must be non-null in that case. For any other name,
		/// the name is pushed back and false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object @value) {
			unchecked {
				string id = path.Pop();
				bool _tmp = path.Count > 0;
				switch (id) {
					case "ability":{
						if (_tmp) {
							this.ability.Dispatch(path, @value);
						} else {
							this._ability = ((@value == null)) ? ((global::lanvetor.rambo.gameData.HeroAbilityData) (default(global::lanvetor.rambo.gameData.HeroAbilityData))) : new global::lanvetor.rambo.gameData.HeroAbilityData(@value);
							if (( this.abilityChanged != default(global::System.Action<global::lanvetor.rambo.gameData.HeroAbilityData>) )) {
								unchecked {
									this.abilityChanged(this._ability);
								}
							}
							
						}
						
					}
					break;
					
					
					case "state":{
						if (_tmp) {
							// state is a plain string, so a path reaching below it is rejected
							// with an exception instead of returning false.
							throw new global::System.Exception("Invalid change dispatch: state");
						} else {
							// Unlike ability, there is no null branch here: the value always goes
							// through Runtime.toString before being stored and passed to
							// stateChanged.
							this._state = global::haxe.lang.Runtime.toString(@value);
							if (( this.stateChanged != default(global::System.Action<string>) )) {
								unchecked {
									this.stateChanged(this._state);
								}
							}
							
						}
						
					}
					break;
					
					
					case "type":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: type");
						} else {
							this._type = global::haxe.lang.Runtime.toString(@value);
							if (( this.typeChanged != default(global::System.Action<string>) )) {
								unchecked {
									this.typeChanged(this._type);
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
		
		
		protected global::lanvetor.rambo.gameData.HeroAbilityData _get_ability() {
			unchecked {
				return this._ability;
			}
		}
		
		
		protected string _get_state() {
			unchecked {
				return this._state;
			}
		}
		
		
		protected string _get_type() {
			unchecked {
				return this._type;
			}
		}
		
	}
}
