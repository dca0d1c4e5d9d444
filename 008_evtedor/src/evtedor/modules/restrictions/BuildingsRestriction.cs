using haxe.lang;
using haxe.root;

namespace evtedor.modules.restrictions {
	/// <summary>
	/// Checks the "mapItems" part of a restriction record: for each def id it names, the map must hold
	/// an item of that def at that level or higher (levels count from 0).
	/// </summary>
	public class BuildingsRestriction : RestrictionCheckerBase, IHxObject, RestrictionChecker {
		public BuildingsRestriction(EmptyObject empty) : base(EmptyObject.EMPTY) {
		}

		public BuildingsRestriction(evtedor.Context context) : base(EmptyObject.EMPTY) {
			RestrictionCheckerBase.__hx_ctor_rambo_modules_restrictions_RestrictionCheckerBase(this, context);
		}

		public virtual bool passes(object r) {
			object required = Runtime.getField(r, "mapItems", 961485764, true);
			if (required == null) {
				return true;
			}
			object map = Runtime.getField(this.context.storage.data, "map", 5442204, true);
			object items = (map != null) ? Runtime.getField(map, "items", 1108126720, true) : null;
			Array defIds = Reflect.fields(required);
			for (int i = 0; i < defIds.length; i++) {
				string defId = Runtime.toString(defIds.__get(i));
				int level = Runtime.toInt(Reflect.field(required, defId));
				bool found = false;
				Array itemIds = (items != null) ? Reflect.fields(items) : new Array(new object[0]);
				for (int j = 0; j < itemIds.length && !found; j++) {
					object item = Reflect.field(items, Runtime.toString(itemIds.__get(j)));
					found = Runtime.toString(Runtime.getField(item, "defId", 1461859584, true)) == defId && Runtime.toInt(Runtime.getField(item, "level", 1919096196, true)) >= level;
				}
				if (!found) {
					return false;
				}
			}
			return true;
		}

		public virtual object getException(object r) {
			return "Не построены нужные здания";
		}
	}
}
