/*
 * Describes one weighted skill-and-level option, with an optional restriction, read from a raw
 * object. SkillSlotsSettings builds an array of these from its hqLevelWeights list.
 */
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SlotSkillLevelWeight {
		public  SlotSkillLevelWeight(object value) {
			{
				this._level = ((int) (haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
				// Without a restriction field the reference stays null. When the field is present,
				// ChildClassFactory creates the object from the type name, and the cast throws if
				// the result is not a RestrictionsDef.
				if (haxe.root.Reflect.hasField(value, "restriction")) {
					this._restriction = ((lanvetor.rambo.defData.RestrictionsDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "restriction", 996864012, true))) );
				}
				
				this._skillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "skillId", 857480140, true));
				// Weight is truncated to an int, so a raw 2.5 is stored as 2.
				this._weight = ((int) (haxe.lang.Runtime.getField_f(value, "weight", 27685240, true)) );
			}
		}
		
		
		protected int _level;
		public int level {
			get {
				return this._get_level();
			}
		}
		
		
		protected lanvetor.rambo.defData.RestrictionsDef _restriction;
		public lanvetor.rambo.defData.RestrictionsDef restriction {
			get {
				return this._get_restriction();
			}
		}
		
		
		protected string _skillId;
		public string skillId {
			get {
				return this._get_skillId();
			}
		}
		
		
		protected int _weight;
		public int weight {
			get {
				return this._get_weight();
			}
		}
		
		
		protected int _get_level() {
			return this._level;
		}
		
		
		protected lanvetor.rambo.defData.RestrictionsDef _get_restriction() {
			return this._restriction;
		}
		
		
		protected string _get_skillId() {
			return this._skillId;
		}
		
		
		protected int _get_weight() {
			return this._weight;
		}
	}
}
