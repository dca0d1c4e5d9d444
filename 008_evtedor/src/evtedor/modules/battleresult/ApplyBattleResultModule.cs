/*
 * Takes one battle result and, when the defence was lost, changes the player's data. It then
 * stores the last result and files the report, and raises an event when the defence was held. The
 * report is a copy of data.battleReport. The loss fields lostResources, lostRating and, on the
 * base, shieldSave are written onto that copy before BattleReportsModule stores it.
 */
namespace evtedor.modules.battleresult
{
	/// <summary>
	/// Applies the result of a battle another player fought on one of the player's maps, while that
	/// map is loaded: a lost defence costs rating (and, on the base, the plundered resources unless a
	/// shield saved them), the report is stored, and a won defence counts as DefendBase.
	/// </summary>
	public class ApplyBattleResultModule : global::haxe.lang.HxObject
	{
		public ApplyBattleResultModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ApplyBattleResultModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.MapModule map, global::evtedor.MapStorage mapStorage, global::evtedor.modules.PlayerModule player, global::evtedor.modules.BattleReportsModule battleReports, global::evtedor.modules.BuffsModule buffs, global::evtedor.modules.TimeZoneModule timeZone, global::evtedor.CommandEvents commandEvents)
		{
			global::evtedor.modules.battleresult.ApplyBattleResultModule.__hx_ctor_evtedor_modules_battleresult_ApplyBattleResultModule(this, storage, defs, map, mapStorage, player, battleReports, buffs, timeZone, commandEvents);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_battleresult_ApplyBattleResultModule(global::evtedor.modules.battleresult.ApplyBattleResultModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.MapModule map, global::evtedor.MapStorage mapStorage, global::evtedor.modules.PlayerModule player, global::evtedor.modules.BattleReportsModule battleReports, global::evtedor.modules.BuffsModule buffs, global::evtedor.modules.TimeZoneModule timeZone, global::evtedor.CommandEvents commandEvents)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.map = map;
			__hx_this.mapStorage = mapStorage;
			__hx_this.player = player;
			__hx_this.battleReports = battleReports;
			__hx_this.buffs = buffs;
			__hx_this.timeZone = timeZone;
			__hx_this.commandEvents = commandEvents;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.MapModule map;
		
		public global::evtedor.MapStorage mapStorage;
		
		public global::evtedor.modules.PlayerModule player;
		
		public global::evtedor.modules.BattleReportsModule battleReports;
		
		public global::evtedor.modules.BuffsModule buffs;
		
		public global::evtedor.modules.TimeZoneModule timeZone;
		
		public global::evtedor.CommandEvents commandEvents;
		
		/// <summary>
		/// data: {battleReport, result (true for a held defence), time, buildingDamage}.
		/// </summary>
		public virtual void applyBattleResult(double time, object data)
		{
			// The report is copied so the fields set below do not change the object inside data.
			object report = global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(data, "battleReport", 2064199692, true));
			bool defended = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "result", 142895325, true));
			double battleTime = global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true);
			if (( ! (defended) ))
			{
				string targetType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(report, "targetType", 658083499, true));
				object resources = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				// Plundering and the shield flag apply only to an attack on the base while the
				// primary owned map is loaded. A lost mine or any other target keeps an empty
				// resource record.
				if (( ( targetType == "playerBase" ) && this.map.isPrimaryOwnedMap() ))
				{
					// This is true when a shield buff still had time left at the battle's own
					// time.
					global::haxe.lang.Runtime.setField(report, "shieldSave", 1794300998, ((object) (( this.buffs.getFirstActiveBuffOfTypeTimeLeft("shield", battleTime) > 0 )) ));
					// Replaces the empty record with whatever applyPlundering returns for the
					// battle time.
					resources = this.map.applyPlundering(battleTime);
				}
				
				// A lost base or mine costs one rating point; other targets cost none, though
				// changeRating is still called with 0.
				int ratingDelta = ( (( ( targetType == "playerBase" ) || ( targetType == "mine" ) )) ? (-1) : (0) );
				this.player.changeRating(ratingDelta);
				global::haxe.lang.Runtime.setField(report, "lostResources", 1348579681, resources);
				global::haxe.lang.Runtime.setField(report, "lostRating", 261674273, ((object) (ratingDelta) ));
			}
			
			// This is written for held and lost defences alike, with the optional buildingDamage
			// and the battle time.
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "lastBattleResult"}), new global::haxe.lang.DynamicObject(new int[]{501518447}, new object[]{global::haxe.lang.Runtime.getField(data, "buildingDamage", 1062403, false)}, new int[]{1291635725}, new double[]{battleTime}));
			this.battleReports.addReport(report);
			if (defended)
			{
				// Only a held defence raises DefendBase.
				this.commandEvents.events.push(global::evtedor.Event.DefendBase);
			}
			
		}
		
	}
}
