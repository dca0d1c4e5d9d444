/*
 * Keeps battle reports in DataStorage under self.battleReports, keyed by the string form of
 * numeric ids. addReport picks the next id, and getReports returns the reports sorted by that
 * number. forReportsOfTypes marks or deletes the reports whose type is in a given list.
 * checkBattleReportCells asks GlobalMapModule whether each report's target cell is still open and
 * withdraws revenge if it is not. BattleReportFactory builds one kind of report as a plain dynamic
 * object without an id, which addReport assigns.
 */
namespace evtedor.modules
{
	/// <summary>
	/// The player's battle reports, kept in self.battleReports under increasing numeric ids: the
	/// client lists them, marks them viewed, removes them, and takes revenge through them.
	/// </summary>
	public class BattleReportsModule : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Leaves storage, defs and globalMap null.
		/// </summary>
		public BattleReportsModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BattleReportsModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.GlobalMapModule globalMap)
		{
			global::evtedor.modules.BattleReportsModule.__hx_ctor_rambo_modules_BattleReportsModule(this, storage, defs, globalMap);
		}
		
		
		protected static void __hx_ctor_rambo_modules_BattleReportsModule(global::evtedor.modules.BattleReportsModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.GlobalMapModule globalMap)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.globalMap = globalMap;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.GlobalMapModule globalMap;
		
		/// <summary>
		/// Stores the report under the next free id and returns that id.
		/// </summary>
		public virtual int addReport(object report)
		{
			object reports = this.storage._get(new global::haxe.root.Array(new object[]{"self", "battleReports"}));
			// Starts at 0, so the first report, or the first one after all are removed, gets id 0.
			int id = 0;
			if (( reports != null ))
			{
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(reports);
				int i = 0;
				while (( i < keys.length ))
				{
					int key = global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(keys.__get(i++))));
					// Keeps one more than the largest key: keys "0" and "3" give id 4, so gaps
					// left by removals are not filled.
					if (( key >= id ))
					{
						id = ( key + 1 );
					}
					
				}
				
			}
			
			// Writes the id into the passed report object itself, so the caller's object carries
			// it.
			global::haxe.lang.Runtime.setField(report, "id", 23515, ((object) (id) ));
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "battleReports", global::haxe.root.Std.@string(id)}), report);
			return id;
		}
		
		
		/// <summary>
		/// The reports in the order they were added, oldest first.
		/// </summary>
		public virtual global::haxe.root.Array getReports()
		{
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			object reports = this.storage._get(new global::haxe.root.Array(new object[]{"self", "battleReports"}));
			if (( reports != null ))
			{
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(reports);
				// Sorted by number so that id 10 follows id 9. Among the current reports a lower
				// id was added earlier, because addReport always goes above the largest.
				keys.sort(new global::evtedor.modules.BattleReportsModule_getReports_38__Fun());
				int i = 0;
				while (( i < keys.length ))
				{
					result.push(global::haxe.root.Reflect.field(reports, global::haxe.lang.Runtime.toString(keys.__get(i++))));
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Sets viewed to true on every report whose type is in types.
		/// </summary>
		public virtual void markReportsAsViewed(global::haxe.root.Array types)
		{
			this.forReportsOfTypes(types, false);
		}
		
		
		/// <summary>
		/// Deletes every report whose type is in types.
		/// </summary>
		public virtual void removeReports(global::haxe.root.Array types)
		{
			this.forReportsOfTypes(types, true);
		}
		
		
		public virtual void forReportsOfTypes(global::haxe.root.Array types, bool remove)
		{
			object reports = this.storage._get(new global::haxe.root.Array(new object[]{"self", "battleReports"}));
			if (( reports == null ))
			{
				return;
			}
			
			// Each id is read from the key list taken once before the loop starts.
			global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(reports);
			int i = 0;
			while (( i < keys.length ))
			{
				string id = global::haxe.lang.Runtime.toString(keys.__get(i++));
				// A report matches when its type equals an entry of types; an empty types list
				// touches nothing.
				if (( types.indexOf(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(reports, id), "type", 1292432058, true), null) == -1 ))
				{
					continue;
				}
				
				if (remove)
				{
					this.storage._delete(new global::haxe.root.Array(new object[]{"self", "battleReports", id}));
				}
				else
				{
					this.storage._set(new global::haxe.root.Array(new object[]{"self", "battleReports", id, "viewed"}), ((object) (true) ));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// A report about a global map cell the player no longer holds open allows no revenge any
		/// more.
		/// </summary>
		public virtual void checkBattleReportCells()
		{
			object reports = this.storage._get(new global::haxe.root.Array(new object[]{"self", "battleReports"}));
			if (( reports == null ))
			{
				return;
			}
			
			global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(reports);
			int i = 0;
			while (( i < keys.length ))
			{
				string id = global::haxe.lang.Runtime.toString(keys.__get(i++));
				object report = global::haxe.root.Reflect.field(reports, id);
				string cellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(report, "targetCellId", 1090963534, false));
				// Only reports that name a cell and can still be avenged are checked; canRevenge
				// is never set back to true here.
				if (( ( cellId != null ) && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(report, "canRevenge", 1178368890, false)) && ( ! (this.globalMap.isCellOpen(cellId)) ) ))
				{
					this.storage._set(new global::haxe.root.Array(new object[]{"self", "battleReports", id, "canRevenge"}), ((object) (false) ));
				}
				
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Orders report ids by their number.
	/// </summary>
	public class BattleReportsModule_getReports_38__Fun : global::haxe.lang.Function
	{
		public BattleReportsModule_getReports_38__Fun() : base(2, 1)
		{
		}
		
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			string a = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			string b = ( (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString(__fn_float2)) : (global::haxe.lang.Runtime.toString(__fn_dyn2)) );
			return ((double) (( global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(a)) - global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(b)) )) );
		}
		
	}
	
	
	/// <summary>
	/// Reports the rules write themselves, not received from the server.
	/// </summary>
	public class BattleReportFactory : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Leaves nothing to set; the factory's only member is static.
		/// </summary>
		public BattleReportFactory(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// An npc took back one of the player's cells: a successful npc attack on that cell, which
		/// the player may avenge on the npc's map.
		/// </summary>
		public static object createNpcBaseSpawnBattleReport(double time, string cellId, string cellType, string npcMapId, int lostRating)
		{
			// The report's type is "npc", targetCellId is cellId and canRevenge is true, matching
			// the fields the module reads. It also holds cellType, npcMapId in two fields, a
			// second true, an empty object and an empty array. lostRating and time are its numeric
			// fields, and it has no id yet.
			return new global::haxe.lang.DynamicObject(new int[]{658083499, 796387232, 944645571, 1090963534, 1178368890, 1292432058, 1348579681, 1492251769, 1839296050}, new object[]{cellType, npcMapId, true, cellId, true, "npc", new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}), new global::haxe.root.Array(new object[]{}), npcMapId}, new int[]{261674273, 1291635725}, new double[]{lostRating, time});
		}
		
	}
}
