namespace evtedor.modules
{
	/// <summary>
	/// The informers event. While the event runs (informersEvent startTime..endTime), the player's
	/// own run lasts the duration of an option picked by weight for the headquarters level it
	/// started at. Won cell battles may drop informers (a consumable); once the option's count is
	/// collected an informers base appears on the global map, and beating it pays the option's
	/// reward. State: self.informers.
	/// </summary>
	public class InformersModule : global::haxe.lang.HxObject
	{
		public InformersModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public InformersModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player, global::evtedor.modules.RandomModule random, global::evtedor.modules.GlobalMapModule globalMap, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.modules.ConsumablesModule consumables)
		{
			global::evtedor.modules.InformersModule.__hx_ctor_rambo_modules_InformersModule(this, storage, defs, player, random, globalMap, restrictions, consumables);
		}
		
		
		protected static void __hx_ctor_rambo_modules_InformersModule(global::evtedor.modules.InformersModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player, global::evtedor.modules.RandomModule random, global::evtedor.modules.GlobalMapModule globalMap, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.modules.ConsumablesModule consumables)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.player = player;
			__hx_this.random = random;
			__hx_this.globalMap = globalMap;
			__hx_this.restrictions = restrictions;
			__hx_this.consumables = consumables;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.PlayerModule player;
		
		public global::evtedor.modules.RandomModule random;
		
		public global::evtedor.modules.GlobalMapModule globalMap;
		
		public global::evtedor.modules.RestrictionsModule restrictions;
		
		public global::evtedor.modules.ConsumablesModule consumables;
		
		public virtual object getData()
		{
			return this.storage._get(new global::haxe.root.Array(new object[]{"self", "informers"}));
		}
		
		
		public virtual int getHeadquartersLevel()
		{
			object level = this.storage._get(new global::haxe.root.Array(new object[]{"self", "levels", "headquarters"}));
			return ( (( level != null )) ? (global::haxe.lang.Runtime.toInt(level)) : (0) );
		}
		
		
		/// <summary>
		/// The event runs now and has settings for the player's headquarters level.
		/// </summary>
		public virtual bool isEventAvailable(double time)
		{
			object eventDef = this.defs._get(new global::haxe.root.Array(new object[]{"informersEvent"}));
			if (( ( eventDef == null ) || ( global::haxe.lang.Runtime.getField(eventDef, "startTime", 99632527, false) == null ) ))
			{
				return false;
			}
			
			if (( ( time < global::haxe.lang.Runtime.getField_f(eventDef, "startTime", 99632527, true) ) || ( time >= global::haxe.lang.Runtime.getField_f(eventDef, "endTime", 790726024, true) ) ))
			{
				return false;
			}
			
			object hqDefs = global::haxe.lang.Runtime.getField(eventDef, "headquarterDependent", 358999379, true);
			return ( ( hqDefs != null ) && global::haxe.root.Reflect.hasField(hqDefs, global::haxe.root.Std.@string(this.getHeadquartersLevel())) );
		}
		
		
		/// <summary>
		/// The player's run has started and not yet ended.
		/// </summary>
		public virtual bool isEventActive(double time)
		{
			object data = this.getData();
			return ( ( data != null ) && ( global::haxe.lang.Runtime.getField_f(data, "endTime", 790726024, true) > time ) );
		}
		
		
		public virtual object getOption()
		{
			object data = this.getData();
			return this.defs._get(new global::haxe.root.Array(new object[]{"informersEvent", "headquarterDependent", global::haxe.root.Std.@string(global::haxe.lang.Runtime.getField(data, "startHeadQuarterLevel", 1648174970, true)), "options", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "optionId", 510565040, true))}));
		}
		
		
		public virtual int getInformersCount()
		{
			string consumableId = global::haxe.lang.Runtime.toString(this.defs._get(new global::haxe.root.Array(new object[]{"informersEvent", "informersConsumableId"})));
			object count = this.storage._get(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", consumableId}));
			return ( (( count != null )) ? (global::haxe.lang.Runtime.toInt(count)) : (0) );
		}
		
		
		/// <summary>
		/// All the informers of the run are collected (or the base they lead to is already open).
		/// </summary>
		public virtual bool isMaxInformers()
		{
			object data = this.getData();
			if (( data == null ))
			{
				return false;
			}
			
			if (( global::haxe.lang.Runtime.getField(data, "baseCellId", 1555221774, false) != null ))
			{
				return true;
			}
			
			return ( this.getInformersCount() >= ((int) (global::haxe.lang.Runtime.getField_f(this.getOption(), "informersCount", 1149730866, true)) ) );
		}
		
		
		/// <summary>
		/// A battle on the cell can drop informers: the run is active, more are needed, and the cell
		/// is no informers base.
		/// </summary>
		public virtual bool canGetInformersOnCell(string cellId, double time)
		{
			object cellDef = this.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
			return ( ( cellDef != null ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) != "informersBase" ) && ( this.isEventActive(time) || this.isEventAvailable(time) ) && ( ! (this.isMaxInformers()) ) );
		}
		
		
		/// <summary>
		/// Starts the player's run once per event: an option is picked by weight among those of the
		/// current headquarters level, and the lucky unit among the units the player has.
		/// </summary>
		public virtual void startEvent(double time)
		{
			object data = this.getData();
			if (( ( data != null ) && ( global::haxe.lang.Runtime.getField_f(data, "endTime", 790726024, true) > global::haxe.lang.Runtime.toDouble(this.defs._get(new global::haxe.root.Array(new object[]{"informersEvent", "startTime"}))) ) ))
			{
				return;
			}
			
			int hqLevel = this.getHeadquartersLevel();
			object options = this.defs._get(new global::haxe.root.Array(new object[]{"informersEvent", "headquarterDependent", global::haxe.root.Std.@string(hqLevel), "options"}));
			string optionId = global::haxe.lang.Runtime.toString(this.random.weightedRandom(global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(options), new global::evtedor.modules.InformersModule_startEvent_120__Fun(options)));
			double duration = global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(options, optionId), "duration", 344854356, true);
			global::haxe.root.Array units = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.storage._get(new global::haxe.root.Array(new object[]{"self", "units"})));
			string luckyUnit = global::haxe.lang.Runtime.toString(units.__get(((int) (( this.random.random() * units.length )) )));
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "informers"}), new global::haxe.lang.DynamicObject(new int[]{510565040, 1658987660}, new object[]{optionId, luckyUnit}, new int[]{790726024, 1648174970}, new double[]{( time + duration ), hqLevel}));
		}
		
		
		/// <summary>
		/// The reward preview of a cell battle shows the informer it may drop.
		/// </summary>
		public virtual object tryAddInformersToBattleReward(string cellId, double time, object reward)
		{
			if (( ( reward == null ) || ( ! (this.canGetInformersOnCell(cellId, time)) ) ))
			{
				return reward;
			}
			
			return this.addInformers(reward, 1);
		}
		
		
		/// <summary>
		/// After a won cell battle the informers may drop, by the event's dropChance; enough squads
		/// of the lucky unit in the battle make it a lucky drop of luckyInformersCount.
		/// </summary>
		public virtual object tryAddInformersToResult(double time, object cellData, object squadIds, object reward)
		{
			if (( ( reward == null ) || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)) == "informersBase" ) || ( ! (this.isEventAvailable(time)) && ! (this.isEventActive(time)) ) ))
			{
				return reward;
			}
			
			this.startEvent(time);
			if (( ( ! (this.isEventActive(time)) ) || this.isMaxInformers() ))
			{
				return reward;
			}
			
			object eventDef = this.defs._get(new global::haxe.root.Array(new object[]{"informersEvent"}));
			if (( this.random.random() >= global::haxe.lang.Runtime.getField_f(eventDef, "dropChance", 1994524547, true) ))
			{
				return reward;
			}
			
			int squadsCount = 0;
			string luckyUnit = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this.getData(), "luckyUnit", 1658987660, false));
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(squadIds, "hasNext", 407283053, null)))
			{
				object units = global::haxe.lang.Runtime.getField(this.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.callField(squadIds, "next", 1224901875, null))) ))})), "units", 652700015, false);
				if (( ( units != null ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(units, "defId", 1461859584, true)) == luckyUnit ) ))
				{
					squadsCount++;
				}
				
			}
			
			object minSquads = global::haxe.lang.Runtime.getField(eventDef, "minSquadsCountForLuck", 257365078, false);
			int count = ( (( ( minSquads != null ) && ( squadsCount >= global::haxe.lang.Runtime.toInt(minSquads) ) )) ? (((int) (global::haxe.lang.Runtime.getField_f(eventDef, "luckyInformersCount", 1214755898, true)) )) : (1) );
			return this.addInformers(reward, count);
		}
		
		
		public virtual object addInformers(object reward, int count)
		{
			haxe.root.Array rewardConsumables = ((haxe.root.Array) (global::haxe.lang.Runtime.getField(reward, "consumables", 1021241968, false)) );
			haxe.root.Array consumables = ( (( rewardConsumables != null )) ? (((haxe.root.Array) (global::evtedor.core.CopyObject.copyObjectDynamic(rewardConsumables)) )) : (new haxe.root.Array(new object[]{})) );
			consumables.push(new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{global::haxe.lang.Runtime.toString(this.defs._get(new global::haxe.root.Array(new object[]{"informersEvent", "informersConsumableId"})))}, new int[]{1248019663}, new double[]{count}));
			global::haxe.lang.Runtime.setField(reward, "consumables", 1021241968, consumables);
			return reward;
		}
		
		
		/// <summary>
		/// After a won battle: a won informers base ends the run with its reward taken; otherwise,
		/// once all informers are collected, they are given up and the informers base appears.
		/// </summary>
		public virtual void notifyBattleVictory(object cellData, double time)
		{
			object data = this.getData();
			if (( ( data == null ) || ( ! (this.isEventActive(time)) ) ))
			{
				return;
			}
			
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)) == "informersBase" ))
			{
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "informers", "gotReward"}), ((object) (true) ));
				this.storage._delete(new global::haxe.root.Array(new object[]{"self", "informers", "savedDamage"}));
				return;
			}
			
			if (( ( global::haxe.lang.Runtime.getField(data, "baseCellId", 1555221774, false) != null ) || ( this.getInformersCount() < ((int) (global::haxe.lang.Runtime.getField_f(this.getOption(), "informersCount", 1149730866, true)) ) ) ))
			{
				return;
			}
			
			string baseCellId = null;
			object cells = this.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells"}));
			global::haxe.root.Array cellIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cells);
			int i = 0;
			while (( ( baseCellId == null ) && ( i < cellIds.length ) ))
			{
				string cellId = global::haxe.lang.Runtime.toString(cellIds.__get(i++));
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(cells, cellId), "type", 1292432058, true)) == "informersBase" ))
				{
					baseCellId = cellId;
				}
				
			}
			
			if (( baseCellId == null ))
			{
				return;
			}
			
			string consumableId = global::haxe.lang.Runtime.toString(this.defs._get(new global::haxe.root.Array(new object[]{"informersEvent", "informersConsumableId"})));
			this.consumables.removeConsumables(global::haxe.root._DynamicObject.DynamicObject_Impl_.make(consumableId, ((object) (this.getInformersCount()) )), global::evtedor.ResourceChangeReason.InformantReset(consumableId));
			if (( this.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", baseCellId})) == null ))
			{
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", baseCellId}), new global::haxe.lang.DynamicObject(new int[]{75664925}, new object[]{baseCellId}, new int[]{}, new double[]{}));
			}
			
			this.globalMap.spawnNpcBase(time, time, baseCellId, false, 0);
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "informers", "baseCellId"}), baseCellId);
		}
		
		
		/// <summary>
		/// The informers base may be attacked while the run is active, its base is open and its
		/// reward is not yet taken.
		/// </summary>
		public virtual bool canStartFinalBattle(double time)
		{
			object data = this.getData();
			return ( this.isEventActive(time) && ( global::haxe.lang.Runtime.getField(data, "baseCellId", 1555221774, false) != null ) && ( ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "gotReward", 1130961371, false))) ) );
		}
		
		
		/// <summary>
		/// The informers base's reward: the option's consumables (when the battle pays consumables)
		/// and its resources scaled by the option's rewardMultiplier.
		/// </summary>
		public virtual void addInformersReward(object reward, bool needConsumables)
		{
			object option = this.getOption();
			if (( option == null ))
			{
				return;
			}
			
			object resources = global::haxe.lang.Runtime.getField(reward, "resources", 967890917, false);
			object multiplier = global::haxe.lang.Runtime.getField(option, "rewardMultiplier", 2099529680, false);
			if (( ( resources != null ) && ( multiplier != null ) ))
			{
				global::haxe.lang.Runtime.setField(reward, "resources", 967890917, global::evtedor.ResourceTools.mul(resources, global::haxe.lang.Runtime.toDouble(multiplier)));
			}
			
			object consumablesReward = global::haxe.lang.Runtime.getField(option, "consumablesReward", 1190981119, false);
			if (( needConsumables && ( consumablesReward != null ) ))
			{
				global::haxe.lang.Runtime.setField(reward, "consumables", 1021241968, global::evtedor.core.CopyObject.copyObjectDynamic(consumablesReward));
			}
			
		}
		
		
		public virtual void setFirstShown()
		{
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "informers", "eventFirstShown"}), ((object) (true) ));
		}
		
		
		public virtual void setBaseFirstShown()
		{
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "informers", "baseFirstShown"}), ((object) (true) ));
		}
		
		
		/// <summary>
		/// Drops the damage saved from failed attacks on the informers base, so the next attack
		/// starts on a whole base.
		/// </summary>
		public virtual void wipeProgress()
		{
			this.storage._delete(new global::haxe.root.Array(new object[]{"self", "informers", "savedDamage"}));
		}
		
	}
	
	
	/// <summary>
	/// Weight of an informers option, by its id.
	/// </summary>
	public class InformersModule_startEvent_120__Fun : global::haxe.lang.Function
	{
		public InformersModule_startEvent_120__Fun(object options) : base(1, 1)
		{
			this.options = options;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			string optionId = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			return global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(this.options, optionId), "weight", 27685240, true);
		}
		
		
		public object options;
		
	}
}
