/*
 * Holds one slotted skill's level, optional spent resources and skill id. The fields are filled
 * from a raw object and later updated by path-based change messages. Dispatch pops the top name
 * from a path stack, writes the matching field and raises that field's event. Names it does not
 * recognise are pushed back so the caller can route them elsewhere.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SlotSkillItem : global::lanvetor.rambo.gameData.IDispatcher {
		public  SlotSkillItem(object value) {
			unchecked {
				this._level = ((int) (haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
				// resourcesSpent is optional. When the raw object lacks it, the nullable stays
				// null rather than becoming 0.
				if (haxe.root.Reflect.hasField(value, "resourcesSpent")) {
					this._resourcesSpent = new System.Nullable<int>(haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "resourcesSpent", 120879433, true)));
				}
				
				// skillId is required and is converted with Runtime.toString.
				this._skillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "skillId", 857480140, true));
			}
		}
		
		
		/// <summary>
		/// These events are raised only from Dispatch, after the field has already been assigned,
		/// and they carry the new value.
		/// </summary>
		public event System.Action<System.String> skillIdChanged;
		public event System.Action<System.Nullable<System.Int32>> resourcesSpentChanged;
		public event System.Action<System.Int32> levelChanged;
		
		protected int _level;
		public int level {
			get {
				return this._get_level();
			}
		}
		
		
		protected System.Nullable<int> _resourcesSpent;
		public System.Nullable<int> resourcesSpent {
			get {
				return this._get_resourcesSpent();
			}
		}
		
		
		protected string _skillId;
		public string skillId {
			get {
				return this._get_skillId();
			}
		}
		
		
		protected int _get_level() {
			return this._level;
		}
		
		
		protected System.Nullable<int> _get_resourcesSpent() {
			return this._resourcesSpent;
		}
		
		
		protected string _get_skillId() {
			return this._skillId;
		}
		
		
		/// <summary>
		/// Returns true when the top name matched a field of this class. It returns false with the
		/// stack left as it was otherwise. An empty stack makes Pop throw
		/// InvalidOperationException.
		/// </summary>
		public virtual bool Dispatch(System.Collections.Generic.Stack<string> path,object value) {
			unchecked {
				string name = path.Pop();
				// Despite its name, final is true when more names remain below the popped one.
				// Each field here is a leaf, so it accepts a value only when its name was the last
				// on the stack. Example: a stack holding only "level" with value 5 sets level to 5
				// and raises levelChanged(5). If another name lies beneath "level", the exception
				// below is thrown.
				bool final = path.Count > 0;
				switch (name) {
					case "level":
					{
						if ( ! (final) ) {
							this._level = haxe.lang.Runtime.toInt(value);
							if (this.levelChanged != null) {
								this.levelChanged(this._level);
							}
						}
						else {
							throw new System.Exception("Invalid change dispatch: level");
						}
						break;
					}
					
					
					case "resourcesSpent":
					{
						if ( ! (final) ) {
							// A null value clears resourcesSpent instead of being converted to 0.
							this._resourcesSpent = ((value == null) ? (default(System.Nullable<int>)) : new System.Nullable<int>(haxe.lang.Runtime.toInt(value)) );
							if (this.resourcesSpentChanged != null) {
								this.resourcesSpentChanged(this._resourcesSpent);
							}
						}
						else {
							throw new System.Exception("Invalid change dispatch: resourcesSpent");
						}
						break;
					}
					
					
					case "skillId":
					{
						if ( ! (final) ) {
							this._skillId = haxe.lang.Runtime.toString(value);
							if (this.skillIdChanged != null) {
								this.skillIdChanged(this._skillId);
							}
						}
						else {
							throw new System.Exception("Invalid change dispatch: skillId");
						}
						break;
					}
					
					
					default:
					{
						// The name goes back on the stack so a false return leaves the path
						// untouched for the next handler.
						path.Push(name);
						return false;
					}
					
				}
				
			}
			
			return true;
		}
		
	}
}
