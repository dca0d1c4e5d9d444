/*
 * Applies the outcome of a battle on the player's own map to saved state. useResult first checks
 * the map and the player's level. On a lost battle it charges rating and resources, or drops the
 * result entirely once the player has lost often enough in one window. It then records the last
 * result, updates a rolling defence win rate and cohort, and replaces hero tombs for heroes that
 * died. Finally it stores the report and, on a won defence, queues a DefendBase event. State lives
 * in context.storage under "self" paths, limits come from context.defs, and one cached comparator
 * instance sorts tombs by itemId.
 */
namespace evtedor.services.handlers
{
	public class BattleResultServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, evtedor.services.IServiceHandler
	{
		public BattleResultServiceHandler(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BattleResultServiceHandler(evtedor.Context ctx) : this(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.services.handlers.BattleResultServiceHandler.__hx_ctor_rambo_services_BattleResultServiceHandler(this, ctx);
		}
		
		
		public static void __hx_ctor_rambo_services_BattleResultServiceHandler(global::evtedor.services.handlers.BattleResultServiceHandler __hx_this, evtedor.Context ctx)
		{
			__hx_this.context = ctx;
		}
		
		
		public evtedor.Context context;
		
		public virtual void useResult(double time, object data)
		{
			// This throws before anything is read or written, so a battle on another map leaves
			// storage untouched.
			if (!this.context.modules.map.isPrimaryOwnedMap())
			{
				throw haxe.lang.HaxeException.wrap("Нельзя применять сервис BattleResult не на своей карте (TODO?)");
			}
			
			evtedor.modules.PlayerModule player = this.context.modules.player;
			object storedExp = this.context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
			int exp = ( ( storedExp != null ) ? (haxe.lang.Runtime.toInt(storedExp)) : (0) );
			// Missing exp counts as 0. Below defs spawnSettings.levelToRealSpawn the method
			// returns before anything is stored: no rating change, no report and no event.
			if (player.getLevel(exp) < haxe.lang.Runtime.toInt(this.context.defs._get(new haxe.root.Array<object>(new object[]{"spawnSettings", "levelToRealSpawn"}))))
			{
				return;
			}
			
			// Every later edit (shieldSave, lostResources, lostRating) goes to this copied report,
			// and this copy is the object added to battle reports.
			object report = evtedor.core.CopyObject.copyObjectDynamic(haxe.lang.Runtime.getField(data, "battleReport", 2064199692, true));
			if (!(haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(data, "result", 142895325, true))))
			{
				int ratingDelta = 0;
				object resources = default(object);
				string targetType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(report, "targetType", 658083499, true));
				// A "mine" target costs 1 rating and nothing else. A "playerBase" target costs 1
				// rating plus plundered resources. Any other type costs nothing. Each path sets a
				// resources object.
				switch (targetType)
				{
					case "mine":
					{
						ratingDelta = -1;
						resources = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						break;
					}
					
					
					case "playerBase":
					{
						// When the limit is hit, the whole result is dropped after a trace. Unlike
						// the other branches, this also skips the rating change, lastBattleResult,
						// the win rate, hero tombs and the report.
						if (this.isPlayerHadEnough(haxe.lang.Runtime.getField_f(data, "time", 1291635725, true)))
						{
							haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "Skip player loosing", ((double) (0) ), new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"useResult", "rambo.services.BattleResultServiceHandler", "BattleResultServiceHandler.hx"}, new int[]{1981972957}, new double[]{26.0}));
							return;
						}
						else
						{
							ratingDelta = -1;
							// The plunder and the shield check both use data.time, not the time
							// argument. shieldSave is true while a shield buff still has time left
							// at that moment.
							resources = this.context.modules.map.applyPlundering(haxe.lang.Runtime.getField_f(data, "time", 1291635725, true));
							haxe.lang.Runtime.setField(report, "shieldSave", 1794300998, ((object) ((this.context.modules.buffs.getFirstActiveBuffOfTypeTimeLeft("shield", haxe.lang.Runtime.getField_f(data, "time", 1291635725, true)) > 0)) ));
						}
						
						break;
					}
					
					
					default:
					{
						ratingDelta = 0;
						resources = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						break;
					}
					
				}
				
				this.context.modules.player.changeRating(ratingDelta);
				haxe.lang.Runtime.setField(report, "lostResources", 1348579681, resources);
				haxe.lang.Runtime.setField(report, "lostRating", 261674273, ((object) (ratingDelta) ));
			}
			
			object lastBattleResult = default(object);
			object buildingDamage = haxe.lang.Runtime.getField(data, "buildingDamage", 1062403, true);
			double time1 = haxe.lang.Runtime.getField_f(data, "time", 1291635725, true);
			// lastBattleResult is overwritten on every result that gets this far, won or lost.
			lastBattleResult = new haxe.lang.DynamicObject(new int[]{501518447}, new object[]{buildingDamage}, new int[]{1291635725}, new double[]{time1});
			this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "lastBattleResult"}), lastBattleResult);
			// Any target type other than "mine" counts as a player here, including types that took
			// the default branch above.
			bool isTargetPlayer = !(haxe.root.Std.@string(haxe.lang.Runtime.getField(report, "targetType", 658083499, true)).Equals("mine"));
			bool enemyArmyLosses = this.enemyHadArmyLosses(report);
			if (isTargetPlayer)
			{
				// For player targets, every lost battle is recorded. A win is recorded only when
				// some enemy squad or hero died.
				if (enemyArmyLosses || !(haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(data, "result", 142895325, true))))
				{
					this.updateDefenceWinrate(haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(data, "result", 142895325, true)));
				}
				
			}
			
			// Hero tombs use the time argument rather than data.time.
			if (string.Equals(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(report, "targetType", 658083499, true)), "playerBase"))
			{
				this.updateHeroTombs(report, time);
			}
			
			// The report is stored only now, so the earlier isPlayerHadEnough check did not see
			// it; that check adds one to the count for this reason.
			this.context.modules.battleReports.addReport(report);
			if (haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(data, "result", 142895325, true)))
			{
				this.context.commandEvents.events.push(evtedor.Event.DefendBase);
			}
			
		}
		
		
		/// <summary>
		/// Keeps a rolling list of defence outcomes (1 for a win, 0 for a loss), capped at
		/// defenceCounter with the oldest dropped from the front. It stores the first cohort index
		/// whose maxWinrate is at least the mean. If no entry qualifies, the last index is kept,
		/// since defenceCohort is set before each test. For example, stored [1,0,1] plus a win
		/// gives [1,0,1,1], which a counter of 3 trims to [0,1,1]; the win rate is 2/3, and
		/// maxWinrate values 0.3, 0.7 and 1.0 give cohort 1.
		/// </summary>
		public virtual void updateDefenceWinrate(bool victory)
		{
			haxe.root.Array<object> newResults = null;
			if (((haxe.root.Array<object>) (this.context.storage._get(new haxe.root.Array<object>(new object[]{"self", "defenceResults"}))) ) != null)
			{
				haxe.root.Array<object> storedResults = ((haxe.root.Array<object>) (this.context.storage._get(new haxe.root.Array<object>(new object[]{"self", "defenceResults"}))) );
				if (storedResults == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/BattleResultServiceHandler.hx:64: characters 25-72)");
				}
				
				newResults = ((haxe.root.Array<object>) (evtedor.core.CopyObject.copyObjectDynamic(storedResults)) );
			}
			else
			{
				newResults = new haxe.root.Array<object>();
			}
			
			newResults.push(victory ? (1) : (0));
			object matchmakingCohorts = this.context.defs._get(new haxe.root.Array<object>(new object[]{"matchmakingCohorts"}));
			int defenceCounter = ((int) (haxe.lang.Runtime.getField_f(matchmakingCohorts, "defenceCounter", 1234767180, true)) );
			while (newResults.length > defenceCounter)
			{
				newResults.shift();
			}
			
			double sum = 0.0;
			{
				int resultIndex = 0;
				int resultCount = newResults.length;
				while (resultIndex < resultCount)
				{
					int i = resultIndex++;
					sum = ( sum + haxe.lang.Runtime.toInt(newResults[i]) );
				}
				
			}
			
			double winrate = ( sum / newResults.length );
			int defenceCohort = 0;
			{
				int cohortIndex = 0;
				int cohortCount = ((haxe.root.Array<object>) (haxe.lang.Runtime.getField(matchmakingCohorts, "defenceCohorts", 1309360622, true)) ).length;
				while (cohortIndex < cohortCount)
				{
					int cohort = cohortIndex++;
					defenceCohort = cohort;
					if (( winrate <= haxe.lang.Runtime.getField_f(((haxe.root.Array<object>) (haxe.lang.Runtime.getField(matchmakingCohorts, "defenceCohorts", 1309360622, true)) )[cohort], "maxWinrate", 1540338360, true) ))
					{
						break;
					}
					
				}
				
			}
			
			this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "defenceCohort"}), defenceCohort);
			this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "defenceResults"}), newResults);
		}
		
		
		/// <summary>
		/// Returns true as soon as any squad has squadDead above 0 or has a hero with a dead field.
		/// Only the presence of dead is tested, not its value. An empty squads array gives false.
		/// </summary>
		public virtual bool enemyHadArmyLosses(object report)
		{
			{
				int squadIndex = 0;
				haxe.root.Array<object> squads = ((haxe.root.Array<object>) (haxe.lang.Runtime.getField(report, "squads", 1492251769, true)) );
				while (squadIndex < squads.length)
				{
					object squadReport = ((object) (squads[squadIndex]) );
					squadIndex++;
					if (( haxe.lang.Runtime.compare(((int) (haxe.lang.Runtime.getField_f(squadReport, "squadDead", 217403006, true)) ), 0) > 0 ))
					{
						return true;
					}
					
					if (( haxe.root.Reflect.hasField(squadReport, "hero") ? ( haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(squadReport, "hero", 1158363130, true), "dead") ) : (false) ))
					{
						return true;
					}
					
				}
				
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Adds one for the loss being applied now. For example, 2 earlier losses with maxLoosings
		/// 2 give 3 &gt; 2, so the loss is skipped.
		/// </summary>
		public virtual bool isPlayerHadEnough(double time)
		{
			int maxLoosings = this.getMaxLoosings();
			int loosingCount = ( this.getLoosingCount(time) + 1 );
			haxe.Log.trace.__hx_invoke2_o(((double) (0) ), ( ( "Current loosing count = " + haxe.lang.Runtime.toString(((object) (loosingCount) )) ) + " | Max loosing count = " + haxe.lang.Runtime.toString(((object) (maxLoosings) )) ), ((double) (0) ), new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"isPlayerHadEnough", "rambo.services.BattleResultServiceHandler", "BattleResultServiceHandler.hx"}, new int[]{1981972957}, new double[]{98.0}));
			return loosingCount > maxLoosings;
		}
		
		
		/// <summary>
		/// Counts successful player attacks on the player base within one window. A qualifying
		/// report more than 86400000 past the current window start opens a new window and resets
		/// the count. A window is finished once newLoosingtime is within 86400000 of its start, and
		/// the next new window ends the scan; if no window is finished, the result is 0. For
		/// example, with times 100M, 150M, 300M and newLoosingtime 160M, the count reaches 2 and
		/// the scan stops at 300M.
		/// </summary>
		public virtual int getLoosingCount(double newLoosingtime)
		{
			haxe.root.Array<object> reports = ((haxe.root.Array<object>) (evtedor.core.CopyObject.copyObjectDynamic(this.context.modules.battleReports.getReports())) );
			// The reverse is applied to the value returned by copyObjectDynamic, not to
			// getReports() itself.
			reports.reverse();
			double formerDefaceTime = ((double) (0) );
			int loosingCount = 0;
			bool countFinished = false;
			{
				int reportIndex = 0;
				while (reportIndex < reports.length)
				{
					object reportObject = ((object) (reports[reportIndex]) );
					reportIndex++;
					if ((haxe.root.Std.@string(haxe.lang.Runtime.getField(reportObject, "type", 1292432058, true)).Equals("player") && haxe.root.Std.@string(haxe.lang.Runtime.getField(reportObject, "targetType", 658083499, true)).Equals("playerBase")) && haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(reportObject, "success", 944645571, true)))
					{
						if (( ( haxe.lang.Runtime.getField_f(reportObject, "time", 1291635725, true) - formerDefaceTime ) > 86400000.0 ))
						{
							if (countFinished)
							{
								break;
							}
							
							formerDefaceTime = haxe.lang.Runtime.getField_f(reportObject, "time", 1291635725, true);
							loosingCount = 0;
						}
						
						loosingCount++;
						if (( ! (countFinished) && ( ( newLoosingtime - formerDefaceTime ) <= 86400000.0 ) ))
						{
							countFinished = true;
						}
						
					}
					
				}
				
			}
			
			if (! (countFinished))
			{
				loosingCount = 0;
			}
			
			return loosingCount;
		}
		
		
		/// <summary>
		/// Entries are tried in order, and the first whose upperLevel is at least the player's
		/// level wins. For example, entries {10, 1} and {30, 3} give 3 at level 15. A level above
		/// every upperLevel throws.
		/// </summary>
		public virtual int getMaxLoosings()
		{
			evtedor.modules.PlayerModule player = this.context.modules.player;
			object storedExp = this.context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
			int exp = ( ( storedExp != null ) ? (haxe.lang.Runtime.toInt(storedExp)) : (0) );
			object playerLevel = player.getLevel(exp);
			object variables = this.context.defs._get(new haxe.root.Array<object>(new object[]{"commonVariables", "looseBlockers"}));
			{
				int entryIndex = 0;
				haxe.root.Array<object> blockers = ((haxe.root.Array<object>) (variables) );
				while (entryIndex < blockers.length)
				{
					object entry = ((object) (blockers[entryIndex]) );
					entryIndex++;
					if (( haxe.lang.Runtime.compare(((int) (playerLevel) ), ((int) (haxe.lang.Runtime.getField_f(entry, "upperLevel", 871377090, true)) )) <= 0 ))
					{
						return ((int) (haxe.lang.Runtime.getField_f(entry, "maxLoosings", 2101979644, true)) );
					}
					
				}
				
			}
			
			throw haxe.lang.HaxeException.wrap("bad commonVariables.looseBlockers settings");
		}
		
		
		public virtual void updateHeroTombs(object report, double time)
		{
			int maxHeroTombs = haxe.lang.Runtime.toInt(this.context.defs._get(new haxe.root.Array<object>(new object[]{"commonVariables", "maxHeroTombs"})));
			object storedGenerated = this.context.storage._get(new haxe.root.Array<object>(new object[]{"self", "heroTombsGenerated"}));
			int heroTombsGenerated = ( ( storedGenerated != null ) ? (haxe.lang.Runtime.toInt(storedGenerated)) : (0) );
			object storedResetTime = this.context.storage._get(new haxe.root.Array<object>(new object[]{"self", "heroTombsGeneratedResetTime"}));
			double heroTombsGeneratedResetTime = ( ( storedResetTime != null ) ? (haxe.lang.Runtime.toDouble(storedResetTime)) : (((double) (0) )) );
			// A missing reset time counts as 0, so the first call always resets. The next reset
			// becomes the next multiple of 8.64e7 after time, shifted by tzOffset. For example,
			// time 100,000,000 with offset 0 gives 100,000,000 − 13,600,000 + 86,400,000 =
			// 172,800,000.
			if (time >= heroTombsGeneratedResetTime)
			{
				evtedor.core.DataStorage storage = this.context.storage;
				int tzOffset = 0;
				object storedTzOffset = this.context.modules.timeZone.context.storage._get(new haxe.root.Array<object>(new object[]{"self", "tzOffset"}));
				if (storedTzOffset != null)
				{
					tzOffset = haxe.lang.Runtime.toInt(storedTzOffset);
				}
				else
				{
					tzOffset = 0;
				}
				
				storage._set(new haxe.root.Array<object>(new object[]{"self", "heroTombsGeneratedResetTime"}), ( System.Math.Floor(( ( ( ( time + tzOffset ) - (( ( time + tzOffset ) % 8.64e+07 )) ) - tzOffset ) + 0.5 )) + 8.64e+07 ));
				heroTombsGenerated = 0;
			}
			
			haxe.root.Array<object> heroTombs = new haxe.root.Array<object>(new object[]{});
			object mapItems = this.context.storage._get(new haxe.root.Array<object>(new object[]{"map", "items"}));
			if (mapItems == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/BattleResultServiceHandler.hx:163: characters 23-60)");
			}
			
			{
				int keyIndex = 0;
				haxe.root.Array<object> itemKeys = haxe.root.Reflect.fields(mapItems);
				while (keyIndex < itemKeys.length)
				{
					string itemKey = haxe.lang.Runtime.toString(itemKeys[keyIndex]);
					keyIndex++;
					object item = evtedor.CastTools.as_HeroTomb(haxe.root.Reflect.field(mapItems, itemKey));
					if (item != null)
					{
						heroTombs.push(item);
					}
					
				}
				
			}
			
			global::evtedor.services.handlers.BattleResultServiceHandler_updateHeroTombs_172__Fun compareByItemId = null;
			if (global::evtedor.services.handlers.BattleResultServiceHandler_updateHeroTombs_172__Fun.__hx_current != null)
			{
				compareByItemId = global::evtedor.services.handlers.BattleResultServiceHandler_updateHeroTombs_172__Fun.__hx_current;
			}
			else
			{
				compareByItemId = new global::evtedor.services.handlers.BattleResultServiceHandler_updateHeroTombs_172__Fun();
				global::evtedor.services.handlers.BattleResultServiceHandler_updateHeroTombs_172__Fun.__hx_current = compareByItemId;
			}
			
			heroTombs.sort(compareByItemId);
			int newHeroTombsGenerated = heroTombsGenerated;
			// The cap compares against the larger of this period's counter and the tombs now on
			// the map.
			if (newHeroTombsGenerated < heroTombs.length)
			{
				newHeroTombsGenerated = heroTombs.length;
			}
			
			{
				int squadIndex = 0;
				haxe.root.Array<object> squads = ((haxe.root.Array<object>) (haxe.lang.Runtime.getField(report, "squads", 1492251769, true)) );
				while (squadIndex < squads.length)
				{
					object squadReport = ((object) (squads[squadIndex]) );
					squadIndex++;
					if (haxe.root.Reflect.hasField(squadReport, "hero"))
					{
						object heroReport = haxe.lang.Runtime.getField(squadReport, "hero", 1158363130, true);
						if (haxe.root.Reflect.hasField(heroReport, "dead"))
						{
							object heroDeadTime = haxe.lang.Runtime.getField(heroReport, "dead", 1114001060, true);
							bool canCreateTomb = true;
							// At the cap, the lowest-itemId tomb is deleted first, and if none
							// remain no tomb is made. Deleting does not lower
							// newHeroTombsGenerated, so every later dead hero also replaces one.
							// For example, with cap 3, three tombs and a counter of 1, one dead
							// hero gives a counter of 2.
							if (newHeroTombsGenerated >= maxHeroTombs)
							{
								object oldHeroTomb = heroTombs.shift();
								if (oldHeroTomb == null)
								{
									canCreateTomb = false;
								}
								else
								{
									this.context.mapStorage.deleteItem(((int) (haxe.lang.Runtime.getField_f(oldHeroTomb, "itemId", 151629774, true)) ));
								}
								
							}
							
							if (canCreateTomb)
							{
								this.context.modules.map.createHeroTomb(time, heroDeadTime, ((int) (haxe.lang.Runtime.getField_f(heroReport, "fusionCounter", 245947224, true)) ));
								newHeroTombsGenerated++;
								heroTombsGenerated++;
							}
							
						}
						
					}
					
				}
				
			}
			
			// Only the per-period counter is saved. newHeroTombsGenerated is local to this call.
			this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "heroTombsGenerated"}), heroTombsGenerated);
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					return this.context;
				}
				
				
				case 1057945732:
				{
					return new haxe.lang.Closure(this, "useResult", 1057945732);
				}
				
				
				case 545050421:
				{
					return new haxe.lang.Closure(this, "updateDefenceWinrate", 545050421);
				}
				
				
				case 1263319889:
				{
					return new haxe.lang.Closure(this, "enemyHadArmyLosses", 1263319889);
				}
				
				
				case 1334407920:
				{
					return new haxe.lang.Closure(this, "isPlayerHadEnough", 1334407920);
				}
				
				
				case 1125511082:
				{
					return new haxe.lang.Closure(this, "getLoosingCount", 1125511082);
				}
				
				
				case 82312454:
				{
					return new haxe.lang.Closure(this, "getMaxLoosings", 82312454);
				}
				
				
				case 537584448:
				{
					return new haxe.lang.Closure(this, "updateHeroTombs", 537584448);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 537584448:
				{
					// Arguments are taken by position. Methods that return a value return it
					// boxed, and void ones fall through to null.
					this.updateHeroTombs(dynargs[0], ((double) (haxe.lang.Runtime.toDouble(dynargs[1])) ));
					break;
				}
				
				
				case 82312454:
				{
					return this.getMaxLoosings();
				}
				
				
				case 1125511082:
				{
					return this.getLoosingCount(((double) (haxe.lang.Runtime.toDouble(dynargs[0])) ));
				}
				
				
				case 1334407920:
				{
					return this.isPlayerHadEnough(((double) (haxe.lang.Runtime.toDouble(dynargs[0])) ));
				}
				
				
				case 1263319889:
				{
					return this.enemyHadArmyLosses(dynargs[0]);
				}
				
				
				case 545050421:
				{
					this.updateDefenceWinrate(haxe.lang.Runtime.toBool(dynargs[0]));
					break;
				}
				
				
				case 1057945732:
				{
					this.useResult(((double) (haxe.lang.Runtime.toDouble(dynargs[0])) ), dynargs[1]);
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		public override void __hx_getFields(haxe.root.Array<object> baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}


namespace evtedor.services.handlers
{
	/// <summary>
	/// Orders hero tombs by ascending itemId, returning -1, 0 or 1. updateHeroTombs reuses the
	/// single instance cached in __hx_current.
	/// </summary>
	public class BattleResultServiceHandler_updateHeroTombs_172__Fun : haxe.lang.Function
	{
		public static global::evtedor.services.handlers.BattleResultServiceHandler_updateHeroTombs_172__Fun __hx_current;
		
		public BattleResultServiceHandler_updateHeroTombs_172__Fun() : base(2, 1)
		{
		}
		
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			// Each argument is taken from its dynamic slot unless that slot holds the runtime's
			// undefined marker, in which case the float slot is boxed instead.
			object second = ( (__fn_dyn2 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float2) ) : ((object) (__fn_dyn2) ) );
			object first = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ) );
			if (( ((int) (haxe.lang.Runtime.getField_f(first, "itemId", 151629774, true)) ) - ((int) (haxe.lang.Runtime.getField_f(second, "itemId", 151629774, true)) ) ) != 0)
			{
				if (( haxe.lang.Runtime.compare(((int) (haxe.lang.Runtime.getField_f(first, "itemId", 151629774, true)) ), ((int) (haxe.lang.Runtime.getField_f(second, "itemId", 151629774, true)) )) < 0 ))
				{
					return -1;
				}
				else
				{
					return 1;
				}
				
			}
			else
			{
				return 0;
			}
			
		}
		
	}
}


namespace evtedor.services.handlers
{
	/// <summary>
	/// useResult ignores both arguments. Because the class has no fields, only useResult is exposed
	/// to dynamic access.
	/// </summary>
	public class ClanLockedServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, evtedor.services.IServiceHandler
	{
		public ClanLockedServiceHandler(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClanLockedServiceHandler() : this(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.services.handlers.ClanLockedServiceHandler.__hx_ctor_rambo_services_ClanLockedServiceHandler(this);
		}
		
		
		public static void __hx_ctor_rambo_services_ClanLockedServiceHandler(global::evtedor.services.handlers.ClanLockedServiceHandler __hx_this)
		{
		}
		
		
		public virtual void useResult(double time, object data)
		{
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1057945732:
				{
					return new haxe.lang.Closure(this, "useResult", 1057945732);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1057945732:
				{
					this.useResult(((double) (haxe.lang.Runtime.toDouble(dynargs[0])) ), dynargs[1]);
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
	}
}
