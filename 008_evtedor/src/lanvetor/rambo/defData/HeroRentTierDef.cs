/*
 * Adds to an activated-feature tier a required heroes map, built from the keys of a source object
 * with each value converted to a double.
 */
namespace lanvetor.rambo.defData {
	public class HeroRentTierDef : lanvetor.rambo.defData.ActivatedFeatureTierDef {
		protected global::System.Collections.Generic.Dictionary<string, double> _heroes;
		public HeroRentTierDef(global::System.Object value) : base(value) {
			global::System.Object heroesSource = global::haxe.lang.Runtime.getField(value, "heroes", 138740456, true);
			global::System.Collections.Generic.Dictionary<string, double> heroesResult = new global::System.Collections.Generic.Dictionary<string, double>();
			int heroIndex = 0;
			global::haxe.root.Array heroKeys = global::haxe.root.Reflect.fields(heroesSource);
			while (heroIndex < heroKeys.length) {
				string heroKey = global::haxe.lang.Runtime.toString(heroKeys.__get(heroIndex));
				heroIndex++;
				// Add throws on a repeated key. For {"h1": 0.5}, heroes["h1"] is 0.5, and an empty
				// object gives an empty dictionary.
				heroesResult.Add(heroKey, global::haxe.lang.Runtime.toDouble(((global::System.Object) (global::haxe.root.Reflect.field(heroesSource, heroKey)) )));
			}
			this._heroes = heroesResult;
		}
		public global::System.Collections.Generic.Dictionary<string, double> heroes {
			get {
				return  this._get_heroes();
			}
		}
		protected global::System.Collections.Generic.Dictionary<string, double> _get_heroes() {
			return  this._heroes;
		}
	}
}
