/*
 * Holds two optional mini-game sections, a common part and a duel club part, each wrapped in its
 * own class built from a raw dynamic object. The constructor creates only the sections present in
 * the raw object. Dispatch later either forwards a deeper path into a section, or replaces or
 * clears a section whole and then raises its change event.
 */
using lanvetor.rambo.vector;
using System;
using Array = System.Array;
using haxe.root;
using System.Collections.Generic;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.gameData{
	public class MiniGameData : global::lanvetor.rambo.gameData.IDispatcher {
		
		
		/// <summary>
		/// A section missing from value leaves its field null until a later Dispatch sets it.
		/// </summary>
		public    MiniGameData(object value){
			unchecked {
				#line 12 "MiniGameData.hx"
				if (global::haxe.root.Reflect.hasField(value, ((string) ("common") ))) {
					#line 13 "MiniGameData.hx"
					this._common = new global::lanvetor.rambo.gameData.CommonMiniGameData(haxe.lang.Runtime.getField(value, "common", 1194226987, true));
				}
				#line 16 "MiniGameData.hx"
				if (global::haxe.root.Reflect.hasField(value, ((string) ("duelClub") ))) {
					#line 17 "MiniGameData.hx"
					this._duelClub = new global::lanvetor.rambo.gameData.DuelClubData(haxe.lang.Runtime.getField(value, "duelClub", 384931726, true));
				}
				#line 20 "MiniGameData.hx"
				#line 20 "MiniGameData.hx"
				return;
			}
			#line 12 "MiniGameData.hx"
		}
		
		
		public event System.Action<global::lanvetor.rambo.gameData.DuelClubData> duelClubChanged;
		
		
		public event System.Action<global::lanvetor.rambo.gameData.CommonMiniGameData> commonChanged;
		
		
		protected global::lanvetor.rambo.gameData.CommonMiniGameData _common;
		
		protected global::lanvetor.rambo.gameData.DuelClubData _duelClub;
		
		private static global::System.Collections.Generic.Dictionary<string, int> __hx__dynamics;
		
		public global::lanvetor.rambo.gameData.DuelClubData duelClub {
			get {
				return this._get_duelClub();
			}
		}
		
		
		public global::lanvetor.rambo.gameData.CommonMiniGameData common {
			get {
				return this._get_common();
			}
		}
		
		
		protected   global::lanvetor.rambo.gameData.CommonMiniGameData _get_common(){
			unchecked {
				#line 30 "MiniGameData.hx"
				#line 30 "MiniGameData.hx"
				return this._common;
			}
			#line 30 "MiniGameData.hx"
		}
		
		
		protected   global::lanvetor.rambo.gameData.DuelClubData _get_duelClub(){
			unchecked {
				#line 33 "MiniGameData.hx"
				#line 33 "MiniGameData.hx"
				return this._duelClub;
			}
			#line 33 "MiniGameData.hx"
		}
		
		
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			unchecked {
				#line 37 "MiniGameData.hx"
				string _g;
				#line 37 "MiniGameData.hx"
				// The popped top segment picks the section; segments left beneath it address data
				// inside that section.
				_g = path.Pop();
				#line 38 "MiniGameData.hx"
				bool _g1;
				#line 38 "MiniGameData.hx"
				#line 38 "MiniGameData.hx"
				#line 38 "MiniGameData.hx"
				// True when the change goes inside a section rather than replacing it.
				_g1 = ( path.Count > 0 );
				#line 38 "MiniGameData.hx"
				switch (_g) {
					case "common":
					{
						#line 40 "MiniGameData.hx"
						if (_g1) {
							#line 41 "MiniGameData.hx"
							// Forwarding needs an existing section and raises no commonChanged
							// event here; the section's own Dispatch handles the rest.
							this.common.Dispatch(path, ((object) (value) ));
						}
						else {
							#line 40 "MiniGameData.hx"
							// A null value clears the section, and anything else builds a new
							// CommonMiniGameData from it; either way, listeners are told
							// afterwards.
							if (( value != null )) {
								#line 40 "MiniGameData.hx"
								this._common = new global::lanvetor.rambo.gameData.CommonMiniGameData(((object) (value) ));
							}
							else {
								#line 40 "MiniGameData.hx"
								this._common = null;
							}
							#line 40 "MiniGameData.hx"
							#line 42 "MiniGameData.hx"
							#line 42 "MiniGameData.hx"
							if (( this.commonChanged != default(global::System.Action<global::lanvetor.rambo.gameData.CommonMiniGameData>) )) {
								#line 43 "MiniGameData.hx"
								this.commonChanged(this._common);
							}
						}
						#line 45 "MiniGameData.hx"
						break;
					}
					
					
					case "duelClub":
					{
						#line 47 "MiniGameData.hx"
						if (_g1) {
							#line 48 "MiniGameData.hx"
							// The same forwarding rule, applied to the duel club section.
							this.duelClub.Dispatch(path, ((object) (value) ));
						}
						else {
							#line 47 "MiniGameData.hx"
							if (( value != null )) {
								#line 47 "MiniGameData.hx"
								// Example: a stack holding only duelClub, with a raw object as
								// value, replaces the section and then raises duelClubChanged with
								// the new instance.
								this._duelClub = new global::lanvetor.rambo.gameData.DuelClubData(((object) (value) ));
							}
							else {
								#line 47 "MiniGameData.hx"
								this._duelClub = null;
							}
							#line 47 "MiniGameData.hx"
							#line 49 "MiniGameData.hx"
							#line 49 "MiniGameData.hx"
							if (( this.duelClubChanged != default(global::System.Action<global::lanvetor.rambo.gameData.DuelClubData>) )) {
								#line 50 "MiniGameData.hx"
								this.duelClubChanged(this._duelClub);
							}
						}
						#line 52 "MiniGameData.hx"
						break;
					}
					
					
					default:
					{
						#line 55 "MiniGameData.hx"
						// Unknown names are pushed back before returning false, so the stack is
						// left as it came in.
						path.Push(_g);
						#line 55 "MiniGameData.hx"
						#line 55 "MiniGameData.hx"
						return false;
					}
					
				}
				#line 58 "MiniGameData.hx"
				#line 58 "MiniGameData.hx"
				// Reached after either section was forwarded to or replaced.
				return true;
			}
			#line 37 "MiniGameData.hx"
		}
		
		
	}
}
