/*
 * Applies a battle result only after checking that its report targets the map currently loaded in
 * the map module's storage. It then hands the time and data on unchanged to
 * ApplyBattleResultModule.
 */
namespace evtedor.services.handlers
{
	/// <summary>
	/// Applies the result of a battle on one of the player's maps ("battleResultOnMap"); it is used
	/// only while that map is the one loaded.
	/// </summary>
	public class BattleResultMapHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		/// <summary>
		/// Leaves both fields null, so useResult needs an instance built by the other constructor.
		/// </summary>
		public BattleResultMapHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BattleResultMapHandler(global::evtedor.modules.battleresult.ApplyBattleResultModule applyBattleResult, global::evtedor.modules.MapModule map)
		{
			global::evtedor.services.handlers.BattleResultMapHandler.__hx_ctor_evtedor_services_handlers_BattleResultMapHandler(this, applyBattleResult, map);
		}
		
		
		protected static void __hx_ctor_evtedor_services_handlers_BattleResultMapHandler(global::evtedor.services.handlers.BattleResultMapHandler __hx_this, global::evtedor.modules.battleresult.ApplyBattleResultModule applyBattleResult, global::evtedor.modules.MapModule map)
		{
			__hx_this.applyBattleResult = applyBattleResult;
			__hx_this.map = map;
		}
		
		
		public global::evtedor.modules.battleresult.ApplyBattleResultModule applyBattleResult;
		
		public global::evtedor.modules.MapModule map;
		
		public virtual void useResult(double time, object data)
		{
			// The target id is read from data.battleReport.targetMapId.
			string mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "battleReport", 2064199692, true), "targetMapId", 326631558, false));
			object loaded = global::haxe.lang.Runtime.getField(this.map.context.storage.data, "map", 5442204, true);
			// A missing targetMapId skips the check altogether; for example, target "m2" with
			// loaded id "m1" throws and nothing is applied.
			if (( ( mapId != null ) && ( mapId != global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(loaded, "id", 23515, true)) ) ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Результат боя не для загруженной карты: ", mapId));
			}
			
			// Reached only when the ids match or no target was given.
			this.applyBattleResult.applyBattleResult(time, data);
		}
		
	}
}
