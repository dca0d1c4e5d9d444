/*
 * When a mine's map expires, clears the player and map from the matching open cell. It then asks
 * the global map module to pick a new enemy for it. A map id that matches no cell is ignored.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.services {
	public class MineExpireServideHandler : HxObject, evtedor.services.IServiceHandler {
		public Context context;

		public MineExpireServideHandler(Context ctx) {
			this.context = ctx;
		}

		public virtual void useResult(double time, object data) {
			object cell = context.modules.globalMap.getCellByMapId(Runtime.toString(Reflect.field(data, "mapId")));
			if (cell == null) {
				return;
			}

			// Both fields are removed before changeEnemy runs, so it sees the cell with no player.
			this.context.storage._delete(new Array(new object[] { "self", "globalMap", "openCells", Runtime.toString(Reflect.field(cell, "cellId")), "playerId" }));
			this.context.storage._delete(new Array(new object[] { "self", "globalMap", "openCells", Runtime.toString(Reflect.field(cell, "cellId")), "playerMapId" }));

			this.context.modules.globalMap.changeEnemy(
				time, Runtime.toString(Reflect.field(cell, "cellId")), false, false, null
			);
		}
	}
}
