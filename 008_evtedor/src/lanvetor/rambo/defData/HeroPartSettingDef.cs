/*
 * Converts hero part settings into typed values: a consumable id, two integer amounts and two
 * arrays. duplicateHeroParts becomes an array of min/max elements and requiredParts becomes an int
 * array. Both arrays are filled from the end so each index matches the source. All five fields are
 * required, and the arrays are returned by reference to every caller.
 */
namespace lanvetor.rambo.defData {
	public class HeroPartSettingDef {
		protected string _consumableId;
		protected lanvetor.rambo.defData.HeroPartSettingDef_duplicateHeroParts_element[] _duplicateHeroParts;
		protected int _numPartsForConsumable;
		protected int _partSacrificeExp;
		protected int[] _requiredParts;
		public HeroPartSettingDef(global::System.Object value) {
			this._consumableId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "consumableId", 103682910, true));
			// A non-array value throws InvalidCastException at this cast. An empty array yields an
			// empty result array.
			global::haxe.root.Array duplicatesSource = (global::haxe.root.Array) global::haxe.lang.Runtime.getField(value, "duplicateHeroParts", 560419771, true);
			int duplicatesCount = duplicatesSource.length;
			lanvetor.rambo.defData.HeroPartSettingDef_duplicateHeroParts_element[] duplicatesResult = new lanvetor.rambo.defData.HeroPartSettingDef_duplicateHeroParts_element[duplicatesCount];
			// For length 2 the loop writes index 1, then index 0, and stops once the counter has
			// reached 0.
			while(duplicatesCount-- > 0) {
				duplicatesResult[duplicatesCount] = (lanvetor.rambo.defData.HeroPartSettingDef_duplicateHeroParts_element) new lanvetor.rambo.defData.HeroPartSettingDef_duplicateHeroParts_element(duplicatesSource.__get(duplicatesCount));
			}
			this._duplicateHeroParts = duplicatesResult;
			this._numPartsForConsumable = (int) global::haxe.lang.Runtime.getField_f(value, "numPartsForConsumable", 531106738, true);
			// Truncated to int like numPartsForConsumable, so 9.99 becomes 9.
			this._partSacrificeExp = (int) global::haxe.lang.Runtime.getField_f(value, "partSacrificeExp", 483365375, true);
			global::haxe.root.Array requiredSource = (global::haxe.root.Array) global::haxe.lang.Runtime.getField(value, "requiredParts", 1981421377, true);
			int requiredCount = requiredSource.length;
			int[] requiredResult = new int[requiredCount];
			while(requiredCount-- > 0) {
				// Each element is converted by the runtime's toInt rather than by a cast.
				requiredResult[requiredCount] = global::haxe.lang.Runtime.toInt(requiredSource.__get(requiredCount));
			}
			this._requiredParts = requiredResult;
		}
		public int[] requiredParts {
			get {
				return  this._get_requiredParts();
			}
		}
		public int partSacrificeExp {
			get {
				return  this._get_partSacrificeExp();
			}
		}
		public int numPartsForConsumable {
			get {
				return  this._get_numPartsForConsumable();
			}
		}
		public lanvetor.rambo.defData.HeroPartSettingDef_duplicateHeroParts_element[] duplicateHeroParts {
			get {
				return  this._get_duplicateHeroParts();
			}
		}
		public string consumableId {
			get {
				return  this._get_consumableId();
			}
		}
		protected string _get_consumableId() {
			return  this._consumableId;
		}
		protected lanvetor.rambo.defData.HeroPartSettingDef_duplicateHeroParts_element[] _get_duplicateHeroParts() {
			return  this._duplicateHeroParts;
		}
		protected int _get_numPartsForConsumable() {
			return  this._numPartsForConsumable;
		}
		protected int _get_partSacrificeExp() {
			return  this._partSacrificeExp;
		}
		protected int[] _get_requiredParts() {
			return  this._requiredParts;
		}
	}
}
