/*
 * Extends AdditionSkillDef with "abil" and "stat" strings, read after the base constructor has
 * read the same object. "stat" is always read, while "abil" stays null when the object lacks it.
 */
namespace lanvetor.rambo.defData {
	public class AbilAddSkillDef : global::lanvetor.rambo.defData.AdditionSkillDef {
		
		public AbilAddSkillDef(object value):base(value) {
			unchecked {
				if (global::haxe.root.Reflect.hasField(value, "abil")) {
					this._abil = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "abil", 1080584964, true))) );
				}
				// stat has no Reflect.hasField guard, unlike abil, so the object is expected to
				// carry it.
				this._stat = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stat", 1281090516, true))) );
			}
		}
		
		
		protected string _abil;
		
		public string abil {
			get {
				return this._get_abil();
			}
		}
		
		
		protected string _stat;
		
		public string stat {
			get {
				return this._get_stat();
			}
		}
		
		
		protected string _get_abil() {
			unchecked {
				return this._abil;
			}
		}
		
		
		protected string _get_stat() {
			unchecked {
				return this._stat;
			}
		}
		
	}
}
