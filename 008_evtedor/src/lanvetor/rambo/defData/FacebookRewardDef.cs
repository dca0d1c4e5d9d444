/*
 * Holds an optional map of resource amounts keyed by the field names of the input's resources
 * object.
 */
namespace lanvetor.rambo.defData {
	public class FacebookRewardDef {
		protected System.Collections.Generic.Dictionary<string, int> _resources;
		public FacebookRewardDef(object value) {
			// resources stays null when the field is absent, while a present but empty object
			// gives an empty dictionary, so the two cases remain distinct.
			if (haxe.root.Reflect.hasField(value, "resources")) {
				object resourcesData = haxe.lang.Runtime.getField(value, "resources", 967890917, true);
				System.Collections.Generic.Dictionary<string, int> amounts = new System.Collections.Generic.Dictionary<string, int>();
				int index = 0;
				haxe.root.Array keys = haxe.root.Reflect.fields(resourcesData);
				while (index < keys.length) {
					string key = haxe.lang.Runtime.toString(keys.__get(index));
					++index;
					// Each amount passes through toInt, and Add throws ArgumentException if a key
					// repeats.
					amounts.Add(key, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(resourcesData, key)));
				}
				this._resources = amounts;
			}
		}
		public System.Collections.Generic.Dictionary<string, int> resources {
			get {
				return this._get_resources();
			}
		}
		protected System.Collections.Generic.Dictionary<string, int> _get_resources() {
			return this._resources;
		}
	}
}
