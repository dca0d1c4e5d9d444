/*
 * Describes a mission quest reward that may carry a chest name, a hero-part entry and a resource
 * entry, each optional. The constructor copies only the fields present in the raw object and turns
 * the two nested entries into their own dispatcher classes. Dispatch applies a path-addressed
 * change. The chest is a plain string that can only be replaced, while heroPart and resource
 * either receive deeper segments or are rebuilt or cleared whole. The matching event is raised
 * after each whole change.
 */
using lanvetor.rambo.vector;
using System;
using Array = System.Array;
using haxe.root;
using System.Collections.Generic;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.gameData{
	public class MissionQuestRewardState : global::lanvetor.rambo.gameData.IDispatcher {
		
		
		/// <summary>
		/// Absent fields stay null, so a reward can expose any mix of the three parts.
		/// </summary>
		public    MissionQuestRewardState(object value){
			unchecked {
				#line 11 "MissionQuestRewardState.hx"
				if (global::haxe.root.Reflect.hasField(value, ((string) ("chest") ))) {
					#line 12 "MissionQuestRewardState.hx"
					// The raw chest value is turned into a string with Runtime.toString.
					this._chest = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
				}
				#line 15 "MissionQuestRewardState.hx"
				if (global::haxe.root.Reflect.hasField(value, ((string) ("heroPart") ))) {
					#line 16 "MissionQuestRewardState.hx"
					this._heroPart = new global::lanvetor.rambo.gameData.MissionQuestRewardState_heroPart(haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
				}
				#line 19 "MissionQuestRewardState.hx"
				if (global::haxe.root.Reflect.hasField(value, ((string) ("resource") ))) {
					#line 20 "MissionQuestRewardState.hx"
					this._resource = new global::lanvetor.rambo.gameData.MissionQuestRewardState_resource(haxe.lang.Runtime.getField(value, "resource", 312499406, true));
				}
				#line 23 "MissionQuestRewardState.hx"
				#line 23 "MissionQuestRewardState.hx"
				return;
			}
			#line 11 "MissionQuestRewardState.hx"
		}
		
		
		/// <summary>
		/// Raised with the new resource entry, or null when it is cleared; not raised for changes
		/// forwarded inside it.
		/// </summary>
		public event System.Action<global::lanvetor.rambo.gameData.MissionQuestRewardState_resource> resourceChanged;
		
		
		/// <summary>
		/// Raised after heroPart is rebuilt or cleared at this level.
		/// </summary>
		public event System.Action<global::lanvetor.rambo.gameData.MissionQuestRewardState_heroPart> heroPartChanged;
		
		
		/// <summary>
		/// Raised after chest is replaced, with the stored string or null.
		/// </summary>
		public event System.Action<string> chestChanged;
		
		
		protected string _chest;
		
		protected global::lanvetor.rambo.gameData.MissionQuestRewardState_heroPart _heroPart;
		
		protected global::lanvetor.rambo.gameData.MissionQuestRewardState_resource _resource;
		
		private static global::System.Collections.Generic.Dictionary<string, int> __hx__dynamics;
		
		public global::lanvetor.rambo.gameData.MissionQuestRewardState_resource resource {
			get {
				return this._get_resource();
			}
		}
		
		
		public global::lanvetor.rambo.gameData.MissionQuestRewardState_heroPart heroPart {
			get {
				return this._get_heroPart();
			}
		}
		
		
		public string chest {
			get {
				return this._get_chest();
			}
		}
		
		
		protected   string _get_chest(){
			unchecked {
				#line 35 "MissionQuestRewardState.hx"
				#line 35 "MissionQuestRewardState.hx"
				return this._chest;
			}
			#line 35 "MissionQuestRewardState.hx"
		}
		
		
		protected   global::lanvetor.rambo.gameData.MissionQuestRewardState_heroPart _get_heroPart(){
			unchecked {
				#line 38 "MissionQuestRewardState.hx"
				#line 38 "MissionQuestRewardState.hx"
				return this._heroPart;
			}
			#line 38 "MissionQuestRewardState.hx"
		}
		
		
		protected   global::lanvetor.rambo.gameData.MissionQuestRewardState_resource _get_resource(){
			unchecked {
				#line 41 "MissionQuestRewardState.hx"
				#line 41 "MissionQuestRewardState.hx"
				return this._resource;
			}
			#line 41 "MissionQuestRewardState.hx"
		}
		
		
		/// <summary>
		/// Pops the top segment to pick the field and checks whether segments remain beneath it.
		/// Returns true when the field was changed or the change was forwarded. Returns false, with
		/// the segment pushed back, when the name is unknown. Example: a stack holding only chest,
		/// with value null, clears _chest and raises chestChanged(null).
		/// </summary>
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			unchecked {
				#line 45 "MissionQuestRewardState.hx"
				string _g;
				#line 45 "MissionQuestRewardState.hx"
				_g = path.Pop();
				#line 46 "MissionQuestRewardState.hx"
				bool _g1;
				#line 46 "MissionQuestRewardState.hx"
				#line 46 "MissionQuestRewardState.hx"
				#line 46 "MissionQuestRewardState.hx"
				_g1 = ( path.Count > 0 );
				#line 46 "MissionQuestRewardState.hx"
				switch (_g) {
					case "chest":
					{
						#line 48 "MissionQuestRewardState.hx"
						if (_g1) {
							#line 49 "MissionQuestRewardState.hx"
							// chest has no inner structure, so a deeper path throws before
							// anything is changed.
							throw new global::System.Exception("Invalid change dispatch: chest");
						}
						#line 48 "MissionQuestRewardState.hx"
						#line 48 "MissionQuestRewardState.hx"
						// Null clears the name; any other value is converted to its string form.
						if (( value != null )) {
							#line 48 "MissionQuestRewardState.hx"
							this._chest = global::haxe.lang.Runtime.toString(value);
						}
						else {
							#line 48 "MissionQuestRewardState.hx"
							this._chest = null;
						}
						#line 48 "MissionQuestRewardState.hx"
						#line 50 "MissionQuestRewardState.hx"
						#line 50 "MissionQuestRewardState.hx"
						if (( this.chestChanged != default(global::System.Action<string>) )) {
							#line 51 "MissionQuestRewardState.hx"
							this.chestChanged(this._chest);
						}
						#line 53 "MissionQuestRewardState.hx"
						break;
					}
					
					
					case "heroPart":
					{
						#line 55 "MissionQuestRewardState.hx"
						if (_g1) {
							#line 56 "MissionQuestRewardState.hx"
							// Deeper segments go to the existing heroPart entry, whose own
							// Dispatch accepts only amount or defId as the next name.
							this.heroPart.Dispatch(path, ((object) (value) ));
						}
						else {
							#line 55 "MissionQuestRewardState.hx"
							if (( value != null )) {
								#line 55 "MissionQuestRewardState.hx"
								// A leaf change rebuilds the entry, which then reads amount and
								// defId from the new raw value.
								this._heroPart = new global::lanvetor.rambo.gameData.MissionQuestRewardState_heroPart(((object) (value) ));
							}
							else {
								#line 55 "MissionQuestRewardState.hx"
								this._heroPart = null;
							}
							#line 55 "MissionQuestRewardState.hx"
							#line 57 "MissionQuestRewardState.hx"
							#line 57 "MissionQuestRewardState.hx"
							if (( this.heroPartChanged != default(global::System.Action<global::lanvetor.rambo.gameData.MissionQuestRewardState_heroPart>) )) {
								#line 58 "MissionQuestRewardState.hx"
								this.heroPartChanged(this._heroPart);
							}
						}
						#line 60 "MissionQuestRewardState.hx"
						break;
					}
					
					
					case "resource":
					{
						#line 62 "MissionQuestRewardState.hx"
						if (_g1) {
							#line 63 "MissionQuestRewardState.hx"
							// The same forwarding rule applies to the resource entry, which knows
							// amount and type.
							this.resource.Dispatch(path, ((object) (value) ));
						}
						else {
							#line 62 "MissionQuestRewardState.hx"
							if (( value != null )) {
								#line 62 "MissionQuestRewardState.hx"
								// Rebuilt from the raw value, or cleared to null below when value
								// is null.
								this._resource = new global::lanvetor.rambo.gameData.MissionQuestRewardState_resource(((object) (value) ));
							}
							else {
								#line 62 "MissionQuestRewardState.hx"
								this._resource = null;
							}
							#line 62 "MissionQuestRewardState.hx"
							#line 64 "MissionQuestRewardState.hx"
							#line 64 "MissionQuestRewardState.hx"
							if (( this.resourceChanged != default(global::System.Action<global::lanvetor.rambo.gameData.MissionQuestRewardState_resource>) )) {
								#line 65 "MissionQuestRewardState.hx"
								this.resourceChanged(this._resource);
							}
						}
						#line 67 "MissionQuestRewardState.hx"
						break;
					}
					
					
					default:
					{
						#line 70 "MissionQuestRewardState.hx"
						// Restores the popped segment, so a false result leaves the stack
						// unchanged.
						path.Push(_g);
						#line 70 "MissionQuestRewardState.hx"
						#line 70 "MissionQuestRewardState.hx"
						return false;
					}
					
				}
				#line 73 "MissionQuestRewardState.hx"
				#line 73 "MissionQuestRewardState.hx"
				// Reached after any of the three fields was handled.
				return true;
			}
			#line 45 "MissionQuestRewardState.hx"
		}
		
		
	}
}
