/*
 * Holds a squad record: an optional hero id, an optional saved hero health, a required training
 * ground level and an optional units child. The constructor copies the fields from a raw object.
 * Dispatch replaces one field per message and raises its Changed event. Only units accepts a
 * longer path, which is forwarded to SquadUnits.Dispatch.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	/** <summary>
	Код сгенерирован автоматически. Кодом можно поделиться
	</summary> */
	public class Squad : global::lanvetor.rambo.gameData.IDispatcher {
		
		public Squad(object @value){
			unchecked {
				if (global::haxe.root.Reflect.hasField(@value, "heroId")) {
					// heroId and savedHeroHealth are int?, so an absent key stays null, which is
					// distinct from a stored 0.
					this._heroId = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(@value, "heroId", 138734197, true))) );
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "savedHeroHealth")) {
					this._savedHeroHealth = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(@value, "savedHeroHealth", 518482333, true))) );
				}
				
				// trainingGroundLevel has no presence check. getField_f yields a double, and the
				// cast truncates it toward zero, so 4.0 becomes 4 and 4.9 would also become 4.
				this._trainingGroundLevel = ((int) (global::haxe.lang.Runtime.getField_f(@value, "trainingGroundLevel", 1854885251, true)) );
				if (global::haxe.root.Reflect.hasField(@value, "units")) {
					this._units = new global::lanvetor.rambo.gameData.SquadUnits(global::haxe.lang.Runtime.getField(@value, "units", 652700015, true));
				}
				
			}
		}
		
		
		public event global::System.Action<global::lanvetor.rambo.gameData.SquadUnits> unitsChanged;
		public event global::System.Action<int> trainingGroundLevelChanged;
		public event global::System.Action<int?> savedHeroHealthChanged;
		public event global::System.Action<int?> heroIdChanged;
		
		
		protected global::lanvetor.rambo.gameData.SquadUnits _units;
		public global::lanvetor.rambo.gameData.SquadUnits units {
			get { return this._get_units(); }
		}
		
		
		protected int _trainingGroundLevel;
		public int trainingGroundLevel {
			get { return this._get_trainingGroundLevel(); }
		}
		
		
		protected int? _savedHeroHealth;
		public int? savedHeroHealth {
			get { return this._get_savedHeroHealth(); }
		}
		
		
		protected int? _heroId;
		public int? heroId {
			get { return this._get_heroId(); }
		}
		
		
		/// <summary>
		/// The stack's top names a field. Scalar fields throw if more names remain. units forwards
		/// the rest of the path and needs _units to be non-null. An unknown name is pushed back and
		/// false is returned.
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
							// A null value sets heroId to null without conversion, so
							// heroIdChanged handlers can tell a removal from a value of 0.
							this._heroId = ((@value == null)) ? ((int?) (default(int?))) : ((int?) (global::haxe.lang.Runtime.toInt(@value)) );
							if (( this.heroIdChanged != default(global::System.Action<int?>) )) {
								unchecked {
									this.heroIdChanged(this._heroId);
								}
							}
							
						}
						
					}
					break;
					
					
					case "savedHeroHealth":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: savedHeroHealth");
						} else {
							this._savedHeroHealth = ((@value == null)) ? ((int?) (default(int?))) : ((int?) (global::haxe.lang.Runtime.toInt(@value)) );
							if (( this.savedHeroHealthChanged != default(global::System.Action<int?>) )) {
								unchecked {
									this.savedHeroHealthChanged(this._savedHeroHealth);
								}
							}
							
						}
						
					}
					break;
					
					
					case "trainingGroundLevel":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: trainingGroundLevel");
						} else {
							// trainingGroundLevel is non-nullable and has no null branch. The
							// value always passes through Runtime.toInt, unlike the constructor,
							// which reads a double and casts it.
							this._trainingGroundLevel = global::haxe.lang.Runtime.toInt(@value);
							if (( this.trainingGroundLevelChanged != default(global::System.Action<int>) )) {
								unchecked {
									this.trainingGroundLevelChanged(this._trainingGroundLevel);
								}
							}
							
						}
						
					}
					break;
					
					
					case "units":{
						if (_tmp) {
							this.units.Dispatch(path, @value);
						} else {
							// A new SquadUnits replaces the old one, so handlers attached to the
							// previous units object stop receiving its changes. A null value
							// clears the field.
							this._units = ((@value == null)) ? ((global::lanvetor.rambo.gameData.SquadUnits) (default(global::lanvetor.rambo.gameData.SquadUnits))) : new global::lanvetor.rambo.gameData.SquadUnits(@value);
							if (( this.unitsChanged != default(global::System.Action<global::lanvetor.rambo.gameData.SquadUnits>) )) {
								unchecked {
									this.unitsChanged(this._units);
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
		
		
		protected int? _get_savedHeroHealth() {
			unchecked {
				return this._savedHeroHealth;
			}
		}
		
		
		protected int _get_trainingGroundLevel() {
			unchecked {
				return this._trainingGroundLevel;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.SquadUnits _get_units() {
			unchecked {
				return this._units;
			}
		}
		
	}
}
