/*
 * Holds expertise settings read once from dynamic data, and every field is required. They are a
 * coefficient, the ability slot cap, a points table copied into an int array, and a map of
 * rerandom costs keyed by the field names of the input's cost object.
 */
namespace lanvetor.rambo.defData {
	public class ExpertiseSettings {
		protected double _freePointsCoef;
		protected int _maxAbilitySlots;
		protected int[] _skillLevelPoints;
		protected System.Collections.Generic.Dictionary<string, int> _slotRerandomCost;
		public ExpertiseSettings(object value) {
			this._freePointsCoef = haxe.lang.Runtime.getField_f(value, "freePointsCoef", 268561820, true);
			this._maxAbilitySlots = (int)haxe.lang.Runtime.getField_f(value, "maxAbilitySlots", 146858863, true);
			haxe.root.Array pointsData = (haxe.root.Array)haxe.lang.Runtime.getField(value, "skillLevelPoints", 1698943158, true);
			int count = pointsData.length;
			int[] points = new int[count];
			// Fills from the last index down: for 3 entries the loop sees 2, 1 and 0 and then
			// stops, and an empty list gives an empty array.
			while (count-- > 0) {
				points[count] = haxe.lang.Runtime.toInt(pointsData.__get(count));
			}
			this._skillLevelPoints = points;
			object costData = haxe.lang.Runtime.getField(value, "slotRerandomCost", 1909791361, true);
			System.Collections.Generic.Dictionary<string, int> costs = new System.Collections.Generic.Dictionary<string, int>();
			int index = 0;
			// Reflect.fields lists the cost object's field names, and each name's value is
			// converted with toInt and stored under that name.
			haxe.root.Array keys = haxe.root.Reflect.fields(costData);
			while (index < keys.length) {
				string key = haxe.lang.Runtime.toString(keys.__get(index));
				++index;
				// Dictionary.Add throws ArgumentException if the same key appears twice.
				costs.Add(key, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(costData, key)));
			}
			this._slotRerandomCost = costs;
		}
		public System.Collections.Generic.Dictionary<string, int> slotRerandomCost {
			get {
				return this._get_slotRerandomCost();
			}
		}
		public int[] skillLevelPoints {
			get {
				return this._get_skillLevelPoints();
			}
		}
		public int maxAbilitySlots {
			get {
				return this._get_maxAbilitySlots();
			}
		}
		public double freePointsCoef {
			get {
				return this._get_freePointsCoef();
			}
		}
		protected double _get_freePointsCoef() {
			return this._freePointsCoef;
		}
		protected int _get_maxAbilitySlots() {
			return this._maxAbilitySlots;
		}
		protected int[] _get_skillLevelPoints() {
			return this._skillLevelPoints;
		}
		protected System.Collections.Generic.Dictionary<string, int> _get_slotRerandomCost() {
			return this._slotRerandomCost;
		}
	}
}
