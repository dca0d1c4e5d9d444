  /*
   * Reads a pack definition from a raw config object: a double ratio, a minimum and maximum
   * integer rating, and a map of NpcBasesListDef entries. The map's keys are the field names of
   * the maps object, and each value is built from that field. The two ratings are stored exactly
   * as read, with no comparison between them.
   */
  using System;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class NpcPackDef {
		protected double _hardMapsRatio;
		
		protected System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcBasesListDef> _maps;
		
		protected int _maxNpcRating;
		
		protected int _minNpcRating;
		
		
		public NpcPackDef(object value ) {
			this._hardMapsRatio = ((double) (global::haxe.lang.Runtime.getField_f(value, "hardMapsRatio", 39323337, true)) );
			object mapsObject = global::haxe.lang.Runtime.getField(value, "maps", 1213611607, true);
			this._maps = new global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcBasesListDef>();
			{
				int index = 0;
				// Every field name of maps becomes a key; a maps object with no fields yields an
				// empty dictionary.
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(mapsObject);
				while (index < keys.length) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					this._maps.Add(key, new lanvetor.rambo.defData.NpcBasesListDef(global::haxe.root.Reflect.field(mapsObject, key)));
				}
			}
			// Both ratings are truncated from doubles, so 1200.5 stores 1200.
			this._maxNpcRating = ((int) (global::haxe.lang.Runtime.getField_f(value, "maxNpcRating", 1178337690, true)) );
			this._minNpcRating = ((int) (global::haxe.lang.Runtime.getField_f(value, "minNpcRating", 1246145772, true)) );
		}
		
		
		public int minNpcRating {
			get { return this._get_minNpcRating(); }
		}
		
		
		public int maxNpcRating {
			get { return this._get_maxNpcRating(); }
		}
		
		
		public System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcBasesListDef> maps {
			get { return this._get_maps(); }
		}
		
		
		public double hardMapsRatio {
			get { return this._get_hardMapsRatio(); }
		}
		
		
		protected double _get_hardMapsRatio() {
			return this._hardMapsRatio;
		}
		
		
		protected System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.NpcBasesListDef> _get_maps() {
			return this._maps;
		}
		
		
		protected int _get_maxNpcRating() {
			return this._maxNpcRating;
		}
		
		
		protected int _get_minNpcRating() {
			return this._minNpcRating;
		}
		
		
	}
}
