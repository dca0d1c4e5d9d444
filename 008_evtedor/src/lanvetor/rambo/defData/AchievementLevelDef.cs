/*
 * Reads one achievement level from a dynamic object: a required int count and realReward, and an
 * optional desc that stays null when absent. The values are set at construction and exposed
 * through read-only properties.
 */
namespace lanvetor.rambo.defData {
	public class AchievementLevelDef {
		
		public AchievementLevelDef(object value) {
			unchecked {
				this._count = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true))) );
				// Only desc is guarded by Reflect.hasField, and count and realReward are read
				// without a check, so a level without a description still gets both numbers.
				if (global::haxe.root.Reflect.hasField(value, "desc")) {
					this._desc = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true))) );
				}
				this._realReward = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "realReward", 1363260781, true))) );
			}
		}
		
		
		protected int _count;
		
		public int count {
			get {
				return this._get_count();
			}
		}
		
		
		protected string _desc;
		
		public string desc {
			get {
				return this._get_desc();
			}
		}
		
		
		protected int _realReward;
		
		public int realReward {
			get {
				return this._get_realReward();
			}
		}
		
		
		protected int _get_count() {
			unchecked {
				return this._count;
			}
		}
		
		
		protected string _get_desc() {
			unchecked {
				return this._desc;
			}
		}
		
		
		protected int _get_realReward() {
			unchecked {
				return this._realReward;
			}
		}
		
	}
}
