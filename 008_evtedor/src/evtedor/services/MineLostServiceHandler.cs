/*
 * Applies the loss of a mine, found by the map id in data. The cell's playerId follows the
 * result's userId, or is removed when the result has none. The name is replaced only when one is
 * sent. Heroes on that map are then cleared, the tutorial is told, and a LoseCell event is queued.
 * An unknown map id is logged and ignored.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.services {
	public class MineLostServiceHandler : HxObject, evtedor.services.IServiceHandler {
		public Context context;

		public MineLostServiceHandler(Context ctx) {
			this.context = ctx;
		}

		public virtual void useResult(double time, object data) {
			string cellId = getCellId(Runtime.toString(Reflect.field(data, "mapId")));
			if (cellId == null) {
				return;
			}

			if (Reflect.hasField(data, "userId")) {
				context.storage._set(new Array(new object[] { "self", "globalMap", "openCells", cellId, "playerId" }), Runtime.toString(Reflect.field(data, "userId")));
			} else {
				context.storage._delete(new Array(new object[] { "self", "globalMap", "openCells", cellId, "playerId" }));
			}
			if (Reflect.hasField(data, "name")) {
				// Without a name in data, the cell keeps its previous name.
				context.storage._set(new Array(new object[] { "self", "globalMap", "openCells", cellId, "name" }), Reflect.field(data, "name"));
			}
			context.modules.heroes.clearHeroesFromMap(time, Runtime.toString(Reflect.field(data, "mapId")));
			context.modules.tutorial.mineLost(cellId);
			context.commandEvents.events.push(Event.LoseCell(cellId));
		}

		/// <summary>
		/// Looks through open cells in key order and returns the first whose playerMapId equals
		/// mapId.
		/// </summary>
		public virtual string getCellId(string mapId) {
			string foundCellId = null;
			object globalMapCells = context.storage._get(new Array(new object[] { "self", "globalMap", "openCells" }));
			if (globalMapCells == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/services/MineLostServiceHandler.hx:31: characters 20-72)");
			Array cellIds = _DynamicObject.DynamicObject_Impl_.orderedKeys(globalMapCells);
			for (int index = 0; index < cellIds.length; index++) {
				string k = Runtime.toString(cellIds.__get(index));
				object cell = Reflect.field(globalMapCells, k);
				if (Reflect.hasField(cell, "playerMapId")) {
					if (Runtime.toString(Reflect.field(cell, "playerMapId")) == mapId) {
						foundCellId = k;
					}
				}
				if (foundCellId != null) {
					return foundCellId;
				}
			}

			haxe.Log.trace.__hx_invoke2_o(0.0, Runtime.concat("Undefined global map cell ", mapId), 0.0,
				new DynamicObject(
					new int[] { 302979532, 1547539107, 1648581351 },
					new object[] { "getCellId", "rambo.services.MineLostServiceHandler", "MineLostServiceHandler.hx" },
					new int[] { 1981972957 },
					new double[] { 40.0 }));
			// No match logs an undefined-cell trace and returns null, and useResult then returns
			// without changes.
			return null;
		}
	}
}
