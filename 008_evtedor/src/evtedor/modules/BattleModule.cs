namespace evtedor.modules {
	/// <summary>
	/// Game-logic module with no state of its own beyond three references. Every public method is
	/// virtual, and __hx_invokeField calls them through this, so an override in a subclass is also
	/// reached by dynamic calls.
	/// </summary>
	public class BattleModule : haxe.lang.HxObject {
		/// <summary>
		/// Gives access to everything the module touches: storage.data holds the player's mutable
		/// data (self, map, owner), defs holds static tables read by path, and modules reaches the
		/// player, tutorial, transaction and other subsystems.
		/// </summary>
		public Context context;
		/// <summary>
		/// Supplies reward packs by id; only trySetConsumablesRewardFromTable uses it, to pick a
		/// consumables pack for a table level.
		/// </summary>
		public RewardPacksModule rewardPacks;
		/// <summary>
		/// Receives battleEnd after every endBattle and cellCaptured after each won cell battle;
		/// one instance is created per module.
		/// </summary>
		public BattleResultChangeHandler changeHandler;
		/// <summary>
		/// Constructor for the runtime's empty-object path: the body sets nothing, so context,
		/// rewardPacks and changeHandler stay null until assigned, for example through
		/// __hx_setField.
		/// </summary>
		public BattleModule(haxe.lang.EmptyObject empty) {
		}
		/// <summary>
		/// Normal constructor; the work happens in the static helper so that subclasses can run the
		/// same setup on their own instance.
		/// </summary>
		public BattleModule(evtedor.Context context, evtedor.modules.RewardPacksModule rewardPacks) {
			unchecked {
				evtedor.modules.BattleModule.__hx_ctor_rambo_modules_BattleModule(this, context, rewardPacks);
			}
		}
		/// <summary>
		/// Stores the two given collaborators and makes a fresh BattleResultChangeHandler, so
		/// nothing else has to supply one.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_BattleModule(evtedor.modules.BattleModule instance, evtedor.Context context, evtedor.modules.RewardPacksModule rewardPacks) {
			unchecked {
				instance.context = context;
				instance.rewardPacks = rewardPacks;
				instance.changeHandler = new evtedor.modules.BattleResultChangeHandler();
			}
		}
		/// <summary>
		/// Builds the replay string for a currentBattle record. The record holds defs and state as
		/// serialized strings, so they are unserialized here and packed with the raw actions array
		/// and the duration into one object. That object is serialized after State.VERSION. It must
		/// be called while the record still exists, which is why endBattle and the end handlers
		/// call it before currentBattle is deleted.
		/// </summary>
		public static string createReplay(object battle, int duration) {
			unchecked {
				object replay = default(object);
				// The start methods store defs and state as OrderedSerializer output, so both
				// fields are strings and must be turned back into objects before they can be
				// nested in the replay object.
				object defs = global::haxe.Unserializer.run(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battle, "defs", 1114002190, true)));
				object state = global::haxe.Unserializer.run(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battle, "state", 67859985, true)));
				// Actions are stored as a live array rather than a string, so they are passed
				// through as they are.
				global::haxe.root.Array actions = ((global::haxe.root.Array) (haxe.lang.Runtime.getField(battle, "actions", 1731068925, true)) );
				// The replay object carries state, actions and defs as object fields and the
				// duration as its only numeric field, converted to double.
				replay = new haxe.lang.DynamicObject(new int[]{67859985, 767223738, 1114002190}, new object[]{(object) (state), (object) (actions), (object) (defs)}, new int[]{344854356}, new double[]{((double) (duration) )});
				evtedor.core.OrderedSerializer serializer = new evtedor.core.OrderedSerializer();
				// The version goes into the stream before the replay object, so a reader meets the
				// battle format version before the data it describes.
				serializer.serialize(((object) ((evtedor.battle.State.VERSION)) ));
				serializer.serialize(((object) (replay) ));
				return serializer.toString();
			}
		}
		/// <summary>
		/// Charges the attack cost in bucks for starting a battle. The cost comes from
		/// playerLevelsTable at the player's current level, and the index is clamped to the last
		/// row: with 30 rows, level 12 reads row 12 and level 45 reads row 29. spendReal is passed
		/// to spendResources unchanged, with reason BattleStart.
		/// </summary>
		public virtual void spendMoneyForStartBattle(bool spendReal) {
			unchecked {
				int playerLevel = this.context.modules.player.getCurrentLevel();
				haxe.root.Array levels = ((haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{"playerLevelsTable"}))) );
				// The index expression is what clamps levels beyond the table to its last entry.
				// It is evaluated before spendResources, so a missing attackCost field fails here
				// rather than inside the player module.
				this.context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("bucks", (object) ((int) (haxe.lang.Runtime.getField_f(levels.__get((playerLevel < levels.length) ? playerLevel : levels.length - 1), "attackCost", 2079025717, true)))), evtedor.ResourceChangeReason.BattleStart, (object) (spendReal), null);
			}
		}
		/// <summary>
		/// Answers whether a cell battle may start, as an object holding canStart and a reason. It
		/// starts as canStart true with a null reason. Only one rule can turn it false: an
		/// informersBase cell while the informers module reports that the final battle cannot
		/// start. A cell id unknown to globalMap defs throws instead of returning false.
		/// </summary>
		public virtual object canStartCellBattle(double time, string cellId, bool spendReal) {
			unchecked {
				object result = new haxe.lang.DynamicObject(new int[]{1923003954, 2090667972}, new object[]{true, null}, new int[]{}, new double[]{});
				object cell = this.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
				// A missing cell def is treated as a broken call, not as a refusal, so callers
				// never see canStart false for an unknown id.
				if (cell == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:75: characters 23-71)");
				}
				// C# string == compares values, so any cell type other than informersBase skips
				// this rule entirely.
				if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cell, "type", 1292432058, true)) == "informersBase" && !this.context.modules.informers.canStartFinalBattle(time)) {
					haxe.lang.Runtime.setField(result, "canStart", 1923003954, ((object) (false) ));
					haxe.lang.Runtime.setField(result, "reason", 2090667972, ((object) ("Невозможно напасть на базу информаторов без ивента!") ));
				}
				return result;
			}
		}
		/// <summary>
		/// Validates and starts a battle on a global map cell, then stores it as currentBattle with
		/// a cellId kind. The order is fixed: the shared start rule, ownership and map-identity
		/// checks, the cooldown check, then the money charge, tutorial and shield, then modifier
		/// lookup and conversion. Every check placed before spendMoneyForStartBattle can reject the
		/// attack before anything is charged. The later lookups (modifiers, items, squads) throw
		/// only after the charge and the shield change have been made.
		/// </summary>
		public virtual void startCellBattle(double time, string cellId, bool spendReal, haxe.root.Array modifierIds) {
			unchecked {
				// Reuses canStartCellBattle so the informers rule cannot be bypassed by calling
				// this method directly; a refusal becomes an exception whose message is the
				// returned reason.
				object result = this.canStartCellBattle(time, cellId, spendReal);
				if (!haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(result, "canStart", 1923003954, true))) {
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(result, "reason", 2090667972, true)));
				}
				// Each step of this chain yields null when the level above is missing, so a
				// missing self, globalMap, openCells or cell entry all end in the same throw
				// below. Only cells present in openCells can be attacked.
				object selfData = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object globalMap = (selfData != null) ? haxe.lang.Runtime.getField(selfData, "globalMap", 1487753465, true) : null;
				object openCells = (globalMap != null) ? haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true) : null;
				object cellState = (openCells != null) ? haxe.root.Reflect.@field(openCells, cellId) : null;
				if (cellState == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:87: characters 24-84)");
				}
				string playerId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerId", 1213433244, true));
				// A cell with an owner may be attacked only by someone else: if the owner id
				// equals this user's id the attack throws. A null userId is also an error once the
				// cell has an owner.
				if (playerId != null) {
					object userSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					string userId = (userSelf != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(userSelf, "userId", 1106197254, true)) : null;
					if (userId == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:90: characters 29-68)");
					}
					if (playerId == userId) {
						throw haxe.lang.HaxeException.wrap("Нельзя нападать на уже завоёванные ячейки! (надеюсь мы поймаем этот хренов баг наконец)");
					}
				}
				// Makes sure the map loaded in storage is the one this cell points to. For an NPC
				// cell, map.npcId must equal npcMapId. Otherwise, if the cell names a player map,
				// map.id must equal playerMapId. A cell with neither id skips the map check.
				string npcMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "npcMapId", 1890799606, true));
				if (npcMapId != null) {
					object npcMap = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
					string npcId = (npcMap != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(npcMap, "npcId", 543626268, true)) : null;
					// Comparison with != between strings is by value; a missing map makes npcId
					// null, which fails the check unless npcMapId were also null, and that case is
					// excluded above.
					if (npcId != npcMapId) {
						throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("id нпц карты на которую мы пытаемся напасть не соответствует id карты из ячейки: ", npcId), " != "), npcMapId));
					}
				}
				else {
					string playerMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true));
					if (playerMapId != null) {
						object playerMap = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
						string mapId = (playerMap != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(playerMap, "id", 23515, true)) : null;
						if (mapId != playerMapId) {
							throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("id карты игрока на которую мы пытаемся напасть не соответствует id карты из ячейки: ", mapId), " != "), playerMapId));
						}
					}
				}
				// Same globalMap def that canStartCellBattle already required, so this throw is
				// reached only if defs change between the two reads.
				object cellDef = this.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
				if (cellDef == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:109: characters 23-71)");
				}
				// Cooldown rule: a cell taken at takeoverTime cannot be attacked again until
				// takeoverTime plus cooldownTime. With takeover 1000 and cooldown 300, time 1299
				// throws and time 1300 is allowed. If either value is missing, there is no
				// cooldown. endCellBattle sets takeoverTime on every capture.
				object takeoverTime = haxe.lang.Runtime.getField(cellState, "takeoverTime", 1823906504, true);
				if (takeoverTime != null) {
					object cooldownTime = haxe.lang.Runtime.getField(cellDef, "cooldownTime", 763295064, true);
					if (cooldownTime != null) {
						double cooldownEnd = haxe.lang.Runtime.toDouble(takeoverTime) + haxe.lang.Runtime.toDouble(cooldownTime);
						if (time < cooldownEnd) {
							throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Невозможно напасть на ячейку в кулдауне: ", haxe.lang.Runtime.toString((object) (time))), " < "), haxe.lang.Runtime.toString((object) (cooldownEnd))));
						}
					}
				}
				// Charged only after all ownership, map and cooldown checks have passed; the
				// tutorial is told that a battle started right after.
				this.spendMoneyForStartBattle(spendReal);
				this.context.modules.tutorial.battleStart();
				// Attacking a mine, story or zone cell that another player owns (playerId set)
				// turns off this player's shield. NPC-held cells of those types and all other cell
				// types leave the shield alone.
				switch (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true))) {
					case "mine":
					case "story":
					case "zone":
					{
						if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerId", 1213433244, true)) != null) {
							this.disableShield();
						}
						break;
					}
					
					default:
					{
						break;
					}
				}
				// Resolves each requested modifier id, in order, to its battleModifiers def; an
				// unknown id throws. An empty modifierIds array yields an empty list and no
				// lookups.
				haxe.root.Array modifiers = new haxe.root.Array();
				int modifierIndex = 0;
				int modifierCount = modifierIds.length;
				while (modifierIndex < modifierCount) {
					object modifier = this.context.defs._get(new haxe.root.Array(new object[]{"battleModifiers", haxe.lang.Runtime.toString(modifierIds.__get(modifierIndex++))}));
					if (modifier == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:131: characters 28-84)");
					}
					modifiers.push(modifier);
				}
				// Location id for the battle's target, taken from the map module for this cell; it
				// is used for both the state and the defs conversion.
				string target = this.context.modules.map.getLocationId(cellId);
				evtedor.battle.InitState state = null;
				// Informers bases can resume a fight: the state is built from a copy of the map
				// items with saved damage applied, plus saved hero damage, energy and cast counts.
				// All other cell types use the plain conversion in the else branch.
				if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)) == "informersBase") {
					evtedor.Context ctx = this.context;
					object savedDamage = null;
					// Saved damage is used only when informersEvent.saveDamage is on. Then
					// self.informers.savedDamage is used when present, and otherwise an empty
					// object, so the first fight starts undamaged. With the flag off, every
					// informers battle starts from an empty object.
					if (haxe.lang.Runtime.toBool(this.context.defs._get(new haxe.root.Array(new object[]{"informersEvent", "saveDamage"})))) {
						object damageSelf = haxe.lang.Runtime.getField(ctx.storage.data, "self", 1280347020, true);
						object informers = (damageSelf != null) ? haxe.lang.Runtime.getField(damageSelf, "informers", 2011358045, true) : null;
						object storedDamage = (informers != null) ? haxe.lang.Runtime.getField(informers, "savedDamage", 489320022, true) : null;
						savedDamage = (storedDamage != null) ? storedDamage : new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					}
					else {
						savedDamage = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					}
					object actionsSelf = haxe.lang.Runtime.getField(ctx.storage.data, "self", 1280347020, true);
					object actions = (actionsSelf != null) ? haxe.lang.Runtime.getField(actionsSelf, "actions", 1731068925, true) : null;
					if (actions == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:186: characters 23-63)");
					}
					object squadsSelf = haxe.lang.Runtime.getField(ctx.storage.data, "self", 1280347020, true);
					object squads = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "squads", 1492251769, true) : null;
					if (squads == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:188: characters 13-52)");
					}
					evtedor.modules.perks.PerksQueries ownerQueries = ctx.modules.perks.queries;
					evtedor.modules.perks.IPerksProvider ownerPerksProvider = new evtedor.modules.perks.OwnerPerkProvider(ownerQueries.storage, ownerQueries.defs, ownerQueries.idsProvider);
					object itemsMap = haxe.lang.Runtime.getField(ctx.storage.data, "map", 5442204, true);
					object items = (itemsMap != null) ? haxe.lang.Runtime.getField(itemsMap, "items", 1108126720, true) : null;
					if (items == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:216: characters 57-94)");
					}
					// Damage states are written onto a copy so the stored map items stay
					// unchanged; only the battle state sees the damage.
					object mapItems = evtedor.core.CopyObject.copyObjectDynamic(items);
					bool updateRealHp = false;
					// For each item id in the saved mapItemDamage, in key order, the copied item
					// gets a damageState holding the saved value plus two numeric fields set to
					// zero. Ids no longer on the map are skipped. updateRealHp becomes true
					// whenever a damage record exists, even if every id was skipped.
					object mapItemDamage = haxe.lang.Runtime.getField(savedDamage, "mapItemDamage", 7357342, true);
					if (mapItemDamage != null) {
						updateRealHp = true;
						int damageKeyIndex = 0;
						haxe.root.Array damageKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(mapItemDamage);
						while (damageKeyIndex < damageKeys.length) {
							string mapItemId = haxe.lang.Runtime.toString(damageKeys.__get(damageKeyIndex));
							damageKeyIndex++;
							if (!haxe.root.Reflect.hasField(mapItems, mapItemId)) {
								continue;
							}
							object item = haxe.root.Reflect.@field(mapItems, mapItemId);
							// new double[2] creates two zeros, so both numeric fields of the
							// damage state start at 0.
							object damageState = new haxe.lang.DynamicObject(new int[]{1787203203}, new object[]{haxe.root.Reflect.@field(mapItemDamage, mapItemId)}, new int[]{99632527, 790726024}, new double[2]);
							haxe.lang.Runtime.setField(item, "damageState", 1684497186, damageState);
						}
					}
					// Hero damage defaults to an empty object and is replaced by the saved
					// heroDamage when one exists.
					object battleHeroesDamageState = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					object heroDamage = haxe.lang.Runtime.getField(savedDamage, "heroDamage", 708670473, true);
					if (heroDamage != null) {
						battleHeroesDamageState = heroDamage;
					}
					// Item converter closed over the copied items, so the converter sees the
					// damaged copies and not the stored map.
					haxe.lang.Function convertItemFunc = new BattleModule_startCellBattle_137__Fun(mapItems, ctx);
					evtedor.modules.perks.PerksQueries selfQueries = ctx.modules.perks.queries;
					// This branch passes the full self.actions list and an empty modifier array,
					// while the else branch filters actions by the resolved modifiers and passes
					// them on. Defense side, the default nightmare modifier, the self perk
					// provider and the owner perk provider are the same in both branches.
					evtedor.battle.InitState preload = BattleConverter.doConvertState(ctx, time, mapItems, actions, convertItemFunc, target, squads, updateRealHp, false, battleHeroesDamageState, new evtedor.modules.perks.SelfPerkProvider(selfQueries.storage, selfQueries.defs, selfQueries.idsProvider), ownerPerksProvider, "defense", BattleConverter.defaultNightmareBattleModifier, new haxe.root.Array(new object[]{}));
					// Saved energy is multiplied by 100 on restore: a stored 7 becomes 700 in the
					// state.
					object energy = haxe.lang.Runtime.getField(savedDamage, "energy", 2067310792, true);
					if (energy != null) {
						preload.energy = haxe.lang.Runtime.toInt(energy) * 100;
					}
					// Rebuilds cast counts from the stored shape, an object of hero id to an
					// object of action index string to count, into a StringMap of IntMaps, parsing
					// each action key with Std.parseInt. For example {"h1": {"0": 2, "3": 1}}
					// becomes h1 mapped to {0 → 2, 3 → 1}. This reverses the castDelta layout that
					// getDamageData writes.
					object actionCastCountRaw = haxe.lang.Runtime.getField(savedDamage, "actionCastCount", 502415098, true);
					if (actionCastCountRaw != null) {
						haxe.ds.StringMap actionCastCount = new haxe.ds.StringMap();
						int heroIndex = 0;
						haxe.root.Array heroKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(actionCastCountRaw);
						while (heroIndex < heroKeys.length) {
							string heroIdRaw = haxe.lang.Runtime.toString(heroKeys.__get(heroIndex));
							heroIndex++;
							// An empty IntMap is created for each hero before its actions are
							// read, so a hero with no recorded actions still appears in the map.
							actionCastCount.@set(heroIdRaw, (object) (new haxe.ds.IntMap()));
							int actionIndex = 0;
							haxe.root.Array actionKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.root.Reflect.@field(actionCastCountRaw, heroIdRaw));
							while (actionIndex < actionKeys.length) {
								string actionIdxRaw = haxe.lang.Runtime.toString(actionKeys.__get(actionIndex));
								actionIndex++;
								((haxe.ds.IntMap) (actionCastCount.@get(heroIdRaw))).@set(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(actionIdxRaw)), (object) (haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(haxe.root.Reflect.@field(actionCastCountRaw, heroIdRaw), actionIdxRaw))));
							}
						}
						preload.actionCastCount = actionCastCount;
					}
					state = preload;
				}
				else {
					// Plain cell battle: stored items are used directly (no copy, no damage),
					// actions are filtered by the chosen modifiers and no hero damage is carried
					// over.
					evtedor.Context ctx = this.context;
					object itemsMap = haxe.lang.Runtime.getField(ctx.storage.data, "map", 5442204, true);
					object items = (itemsMap != null) ? haxe.lang.Runtime.getField(itemsMap, "items", 1108126720, true) : null;
					if (items == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:156: characters 24-61)");
					}
					object filteredActions = BattleConverter.filterSelfActions(modifiers, ctx);
					haxe.lang.Function convertItemFunc = new BattleModule_startCellBattle_138__Fun(items, ctx);
					object squadsSelf = haxe.lang.Runtime.getField(ctx.storage.data, "self", 1280347020, true);
					object squads = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "squads", 1492251769, true) : null;
					if (squads == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:160: characters 29-68)");
					}
					evtedor.modules.perks.PerksQueries selfQueries = ctx.modules.perks.queries;
					evtedor.modules.perks.PerksQueries ownerQueries = ctx.modules.perks.queries;
					state = BattleConverter.doConvertState(ctx, time, items, filteredActions, convertItemFunc, target, squads, false, false, new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}), new evtedor.modules.perks.SelfPerkProvider(selfQueries.storage, selfQueries.defs, selfQueries.idsProvider), new evtedor.modules.perks.OwnerPerkProvider(ownerQueries.storage, ownerQueries.defs, ownerQueries.idsProvider), "defense", BattleConverter.defaultNightmareBattleModifier, modifiers);
				}
				// Defs are built the same way for both branches: stored map items, unfiltered
				// self.actions, the units table, this target and the resolved modifiers. Only the
				// state differs between informers and plain battles.
				evtedor.Context defsContext = this.context;
				object defsMap = haxe.lang.Runtime.getField(defsContext.storage.data, "map", 5442204, true);
				object defsItems = (defsMap != null) ? haxe.lang.Runtime.getField(defsMap, "items", 1108126720, true) : null;
				if (defsItems == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:31: characters 24-61)");
				}
				object defsActionsSelf = haxe.lang.Runtime.getField(defsContext.storage.data, "self", 1280347020, true);
				object defsActions = (defsActionsSelf != null) ? haxe.lang.Runtime.getField(defsActionsSelf, "actions", 1731068925, true) : null;
				if (defsActions == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:32: characters 23-63)");
				}
				object units = defsContext.defs._get(new haxe.root.Array(new object[]{"units"}));
				// Unit converter closed over the stored items and this context, passed to
				// doConvertDefs.
				haxe.lang.Function unitFunc = new BattleModule_startCellBattle_139__Fun(defsItems, defsContext);
				object defsSquadsSelf = haxe.lang.Runtime.getField(defsContext.storage.data, "self", 1280347020, true);
				object defsSquads = (defsSquadsSelf != null) ? haxe.lang.Runtime.getField(defsSquadsSelf, "squads", 1492251769, true) : null;
				if (defsSquads == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:34: characters 126-165)");
				}
				evtedor.battle.Defs defs = BattleConverter.doConvertDefs(defsContext, time, defsItems, defsActions, units, unitFunc, target, defsSquads, modifiers);
				evtedor.core.DataStorage storage = this.context.storage;
				// Both parts are stored as strings; createReplay later unserializes them, so both
				// sides must keep using OrderedSerializer.
				string defsData = evtedor.core.OrderedSerializer.run(defs);
				string stateData = evtedor.core.OrderedSerializer.run(state);
				// The kind has one key that holds the cell id; endBattle switches on the name of a
				// kind's first field to choose its end handler.
				object kind = new haxe.lang.DynamicObject(new int[]{75664925}, new object[]{cellId}, new int[]{}, new double[]{});
				// Writes the currentBattle record: serialized state and defs, the kind, an empty
				// array and two numbers (time and State.VERSION). Any earlier record is
				// overwritten without a check.
				storage._set(new haxe.root.Array(new object[]{"self", "currentBattle"}), new haxe.lang.DynamicObject(new int[]{67859985, 1114002190, 1191829844, 1731068925}, new object[]{stateData, defsData, kind, new haxe.root.Array(new object[]{})}, new int[]{99632527, 2096228120}, new double[]{time, evtedor.battle.State.VERSION}));
			}
		}
		/// <summary>
		/// Starts a duel club battle on the player's own base with no checks, no cost, no tutorial
		/// step and no shield change. It builds defs and state from the given modifiers and
		/// locationId and stores them as currentBattle with a kind that wraps battleData. Unlike
		/// startCellBattle, the defs are built before the state; both read the same storage, so the
		/// order does not change either result.
		/// </summary>
		public virtual void startOwnBaseDuelClubBattle(double time, haxe.root.Array modifiers, object battleData, string locationId) {
			unchecked {
				evtedor.Context context = this.context;
				object defsMap = haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
				object mapItems = (defsMap != null) ? haxe.lang.Runtime.getField(defsMap, "items", 1108126720, true) : null;
				if (mapItems == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:31: characters 24-61)");
				}
				object actionsSelf = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
				object actions = (actionsSelf != null) ? haxe.lang.Runtime.getField(actionsSelf, "actions", 1731068925, true) : null;
				if (actions == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:32: characters 23-63)");
				}
				object units = context.defs._get(new haxe.root.Array(new object[]{"units"}));
				// Unit converter for defs, closed over the stored map items.
				haxe.lang.Function unitFunc = new BattleModule_startOwnBaseDuelClubBattle_143__Fun(mapItems, context);
				object squadsSelf = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
				object squads = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "squads", 1492251769, true) : null;
				if (squads == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:34: characters 126-165)");
				}
				evtedor.battle.Defs defs = BattleConverter.doConvertDefs(context, time, mapItems, actions, units, unitFunc, locationId, squads, modifiers);
				evtedor.Context stateContext = this.context;
				object stateMap = haxe.lang.Runtime.getField(stateContext.storage.data, "map", 5442204, true);
				object stateItems = (stateMap != null) ? haxe.lang.Runtime.getField(stateMap, "items", 1108126720, true) : null;
				if (stateItems == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:156: characters 24-61)");
				}
				// Actions offered in this battle are the player's own actions filtered by the
				// given modifiers.
				object filteredActions = BattleConverter.filterSelfActions(modifiers, stateContext);
				haxe.lang.Function convertItemFunc = new BattleModule_startOwnBaseDuelClubBattle_144__Fun(stateItems, stateContext);
				object stateSquadsSelf = haxe.lang.Runtime.getField(stateContext.storage.data, "self", 1280347020, true);
				object stateSquads = (stateSquadsSelf != null) ? haxe.lang.Runtime.getField(stateSquadsSelf, "squads", 1492251769, true) : null;
				if (stateSquads == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:160: characters 29-68)");
				}
				evtedor.modules.perks.PerksQueries perksQueries = stateContext.modules.perks.queries;
				evtedor.modules.perks.PerksQueries perksQueries1 = stateContext.modules.perks.queries;
				evtedor.battle.InitState state = BattleConverter.doConvertState(stateContext, time, stateItems, filteredActions, convertItemFunc, locationId, stateSquads, false, false, new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}), new evtedor.modules.perks.SelfPerkProvider(perksQueries.storage, perksQueries.defs, perksQueries.idsProvider), new evtedor.modules.perks.OwnerPerkProvider(perksQueries1.storage, perksQueries1.defs, perksQueries1.idsProvider), "defense", BattleConverter.defaultNightmareBattleModifier, modifiers);
				evtedor.core.DataStorage storage = this.context.storage;
				string defsData = evtedor.core.OrderedSerializer.run(defs);
				string stateData = evtedor.core.OrderedSerializer.run(state);
				// The kind's single key holds battleData unchanged, so endBattle hands the same
				// object back to the duel club logic.
				object kind = new haxe.lang.DynamicObject(new int[]{814660272}, new object[]{battleData}, new int[]{}, new double[]{});
				storage._set(new haxe.root.Array(new object[]{"self", "currentBattle"}), new haxe.lang.DynamicObject(new int[]{67859985, 1114002190, 1191829844, 1731068925}, new object[]{stateData, defsData, kind, new haxe.root.Array(new object[]{})}, new int[]{99632527, 2096228120}, new double[]{time, evtedor.battle.State.VERSION}));
			}
		}
		/// <summary>
		/// Starts a revenge battle against the player named in a battle report. The report must
		/// exist and still allow revenge. Then the attack cost is charged, the tutorial is told,
		/// the shield is turned off, and only after that is the loaded map checked against the
		/// report's aggressorMapId. The battle uses no modifiers and a location from
		/// getLocationId(null), and the kind stores the report id.
		/// </summary>
		public virtual void startBattleReportBattle(double time, int battleReportId, bool spendReal) {
			unchecked {
				object reportSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object battleReports = (reportSelf != null) ? haxe.lang.Runtime.getField(reportSelf, "battleReports", 755030759, true) : null;
				// Report keys are the string form of the numeric id, so report 17 is read from key
				// "17".
				object battleReport = (battleReports != null) ? haxe.root.Reflect.@field(battleReports, haxe.root.Std.@string((object) battleReportId)) : null;
				if (battleReport == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:158: characters 22-84)");
				}
				// A report whose canRevenge is false or missing throws; endBattleReportBattle sets
				// it to false after every revenge battle, so each report allows at most one
				// revenge.
				if (!haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(battleReport, "canRevenge", 1178368890, true))) {
					throw haxe.lang.HaxeException.wrap("Месть за нападение уже совершена");
				}
				this.spendMoneyForStartBattle(spendReal);
				this.context.modules.tutorial.battleStart();
				// Revenge battles always turn off the shield, unlike cell battles, which do so
				// only for owned mine, story and zone cells.
				this.disableShield();
				object map = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
				string mapId = (map != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(map, "id", 23515, true)) : null;
				// Ensures the map in storage is the aggressor's map from the report; a mismatch
				// throws after the cost and the shield change have already been applied.
				if (mapId != haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleReport, "aggressorMapId", 796387232, true))) {
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("id карты на которую игрок пытается напасть не соответствует id карты из репорта: ", mapId), " != "), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleReport, "aggressorMapId", 796387232, true))));
				}
				string target = this.context.modules.map.getLocationId(null);
				evtedor.Context context = this.context;
				object defsMap = haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
				object mapItems = (defsMap != null) ? haxe.lang.Runtime.getField(defsMap, "items", 1108126720, true) : null;
				if (mapItems == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:31: characters 24-61)");
				}
				object actionsSelf = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
				object actions = (actionsSelf != null) ? haxe.lang.Runtime.getField(actionsSelf, "actions", 1731068925, true) : null;
				if (actions == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:32: characters 23-63)");
				}
				object units = context.defs._get(new haxe.root.Array(new object[]{"units"}));
				haxe.lang.Function unitFunc = new BattleModule_startBattleReportBattle_171__Fun_0(mapItems, context);
				object squadsSelf = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
				object squads = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "squads", 1492251769, true) : null;
				if (squads == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:34: characters 126-165)");
				}
				// Revenge battles use an empty modifier list for both defs and state.
				evtedor.battle.Defs defs = BattleConverter.doConvertDefs(context, time, mapItems, actions, units, unitFunc, target, squads, new haxe.root.Array(new object[]{}));
				evtedor.Context stateContext = this.context;
				haxe.root.Array modifiers = new haxe.root.Array(new object[]{});
				object stateMap = haxe.lang.Runtime.getField(stateContext.storage.data, "map", 5442204, true);
				object stateItems = (stateMap != null) ? haxe.lang.Runtime.getField(stateMap, "items", 1108126720, true) : null;
				if (stateItems == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:156: characters 24-61)");
				}
				object filteredActions = BattleConverter.filterSelfActions(modifiers, stateContext);
				haxe.lang.Function convertItemFunc = new BattleModule_startBattleReportBattle_171__Fun(stateItems, stateContext);
				object stateSquadsSelf = haxe.lang.Runtime.getField(stateContext.storage.data, "self", 1280347020, true);
				object stateSquads = (stateSquadsSelf != null) ? haxe.lang.Runtime.getField(stateSquadsSelf, "squads", 1492251769, true) : null;
				if (stateSquads == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:160: characters 29-68)");
				}
				evtedor.modules.perks.PerksQueries perksQueries = stateContext.modules.perks.queries;
				evtedor.modules.perks.PerksQueries perksQueries1 = stateContext.modules.perks.queries;
				evtedor.battle.InitState state = BattleConverter.doConvertState(stateContext, time, stateItems, filteredActions, convertItemFunc, target, stateSquads, false, false, new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}), new evtedor.modules.perks.SelfPerkProvider(perksQueries.storage, perksQueries.defs, perksQueries.idsProvider), new evtedor.modules.perks.OwnerPerkProvider(perksQueries1.storage, perksQueries1.defs, perksQueries1.idsProvider), "defense", BattleConverter.defaultNightmareBattleModifier, modifiers);
				evtedor.core.DataStorage storage = this.context.storage;
				string defsData = evtedor.core.OrderedSerializer.run(defs);
				string stateData = evtedor.core.OrderedSerializer.run(state);
				// The kind stores the report id as its only numeric field; endBattle and
				// removeCurrentBattleReward read it back as an int.
				object kind = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{868125447}, new double[]{((double) (battleReportId) )});
				storage._set(new haxe.root.Array(new object[]{"self", "currentBattle"}), new haxe.lang.DynamicObject(new int[]{67859985, 1114002190, 1191829844, 1731068925}, new object[]{stateData, defsData, kind, new haxe.root.Array(new object[]{})}, new int[]{99632527, 2096228120}, new double[]{time, evtedor.battle.State.VERSION}));
			}
		}
		/// <summary>
		/// Starts a battle for one district on the first day of a clan war. The period must exist
		/// and not have ended, and the district must exist. The district state is tagged by the
		/// name of its first field: done throws, pending starts the battle, and any other tag
		/// throws. Money and the tutorial step are handled only in the pending case, after the NPC
		/// map check.
		/// </summary>
		public virtual void startClanWarFirstPeriodBattle(double time, int districtId, bool spendReal) {
			unchecked {
				object warSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object clanWarFirstPeriod = (warSelf != null) ? haxe.lang.Runtime.getField(warSelf, "clanWarFirstPeriod", 988155775, true) : null;
				if (clanWarFirstPeriod == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:175: characters 26-77)");
				}
				// The end time itself already counts as over: with endTime 5000, time 5000 throws.
				if (time >= haxe.lang.Runtime.getField_f(clanWarFirstPeriod, "endTime", 790726024, true)) {
					throw haxe.lang.HaxeException.wrap("Первый день войны уже кончился!");
				}
				// Districts are keyed by the string form of the id.
				object district = haxe.root.Reflect.@field(haxe.lang.Runtime.getField(clanWarFirstPeriod, "districts", 1424561189, true), haxe.root.Std.@string((object) districtId));
				if (district == null) {
					throw haxe.lang.HaxeException.wrap("Несуществующий район первого дня войны!");
				}
				object enumValue = haxe.lang.Runtime.getField(district, "state", 67859985, true);
				// The state object carries its case as its first field name with the case data
				// under that key; this tag check is used throughout the module for kinds, rewards
				// and effects.
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(enumValue).__get(0))) {
					case "done":
					{
						throw haxe.lang.HaxeException.wrap("Район уже пройден!");
					}
					
					case "pending":
					{
						object pending = haxe.lang.Runtime.getField(enumValue, "pending", 736925783, true);
						// The pending district names the NPC map to fight; storage's map.npcId
						// must match it before anything is charged.
						string currentMap = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(pending, "currentMap", 1194184675, true), "mapId", 52439447, true));
						object map = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
						string npcId = (map != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(map, "npcId", 543626268, true)) : null;
						if (npcId != currentMap) {
							throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("id карты на которую игрок пытается напасть не соответствует id карты из района первого дня: ", npcId), " != "), currentMap));
						}
						this.spendMoneyForStartBattle(spendReal);
						this.context.modules.tutorial.battleStart();
						evtedor.Context context = this.context;
						// The district's current map supplies the location used as the target for
						// both defs and state.
						string target = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(pending, "currentMap", 1194184675, true), "location", 1699114549, true));
						object defsMap = haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
						object mapItems = (defsMap != null) ? haxe.lang.Runtime.getField(defsMap, "items", 1108126720, true) : null;
						if (mapItems == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:31: characters 24-61)");
						}
						object actionsSelf = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
						object actions = (actionsSelf != null) ? haxe.lang.Runtime.getField(actionsSelf, "actions", 1731068925, true) : null;
						if (actions == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:32: characters 23-63)");
						}
						object units = context.defs._get(new haxe.root.Array(new object[]{"units"}));
						haxe.lang.Function unitFunc = new BattleModule_startClanWarFirstPeriodBattle_193__Fun_0(mapItems, context);
						object squadsSelf = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
						object squads = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "squads", 1492251769, true) : null;
						if (squads == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:34: characters 126-165)");
						}
						evtedor.battle.Defs defs = BattleConverter.doConvertDefs(context, time, mapItems, actions, units, unitFunc, target, squads, new haxe.root.Array(new object[]{}));
						evtedor.Context stateContext = this.context;
						string target1 = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(pending, "currentMap", 1194184675, true), "location", 1699114549, true));
						haxe.root.Array modifiers = new haxe.root.Array(new object[]{});
						object stateMap = haxe.lang.Runtime.getField(stateContext.storage.data, "map", 5442204, true);
						object stateItems = (stateMap != null) ? haxe.lang.Runtime.getField(stateMap, "items", 1108126720, true) : null;
						if (stateItems == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:156: characters 24-61)");
						}
						object filteredActions = BattleConverter.filterSelfActions(modifiers, stateContext);
						haxe.lang.Function convertItemFunc = new BattleModule_startClanWarFirstPeriodBattle_193__Fun(stateItems, stateContext);
						object stateSquadsSelf = haxe.lang.Runtime.getField(stateContext.storage.data, "self", 1280347020, true);
						object stateSquads = (stateSquadsSelf != null) ? haxe.lang.Runtime.getField(stateSquadsSelf, "squads", 1492251769, true) : null;
						if (stateSquads == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:160: characters 29-68)");
						}
						evtedor.modules.perks.PerksQueries perksQueries = stateContext.modules.perks.queries;
						evtedor.modules.perks.PerksQueries perksQueries1 = stateContext.modules.perks.queries;
						evtedor.battle.InitState state = BattleConverter.doConvertState(stateContext, time, stateItems, filteredActions, convertItemFunc, target1, stateSquads, false, false, new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}), new evtedor.modules.perks.SelfPerkProvider(perksQueries.storage, perksQueries.defs, perksQueries.idsProvider), new evtedor.modules.perks.OwnerPerkProvider(perksQueries1.storage, perksQueries1.defs, perksQueries1.idsProvider), "defense", BattleConverter.defaultNightmareBattleModifier, modifiers);
						evtedor.core.DataStorage storage = this.context.storage;
						string defsData = evtedor.core.OrderedSerializer.run(defs);
						string stateData = evtedor.core.OrderedSerializer.run(state);
						// The kind holds the district id as a number; endBattle passes it to
						// endClanWarFirstPeriodBattle.
						object kind = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{988155775}, new double[]{((double) (districtId) )});
						storage._set(new haxe.root.Array(new object[]{"self", "currentBattle"}), new haxe.lang.DynamicObject(new int[]{67859985, 1114002190, 1191829844, 1731068925}, new object[]{stateData, defsData, kind, new haxe.root.Array(new object[]{})}, new int[]{99632527, 2096228120}, new double[]{time, evtedor.battle.State.VERSION}));
						break;
					}
					
					default:
					{
						throw haxe.lang.HaxeException.wrap("invalid choice");
					}
				}
			}
		}
		/// <summary>
		/// Starts a battle on one cell of an NPC chain event. Squads must be ready and the cell
		/// available. A nightmare cell also needs and uses up one nightmare consumable. Defs come
		/// from convertDefsForNpcChain, and the state from the chain's own squads, the actions
		/// available for the event and any saved cell progress. The battle is stored with an
		/// npcChain kind and kills squads on a loss.
		/// </summary>
		public virtual void startNpcChainBattle(double time, string npcChainEventId, string cellId, bool resetProgress, bool spendReal) {
			unchecked {
				evtedor.modules.npcChains.NpcChainQueries queries = this.context.modules.npcChain.queries;
				if (!( queries.anySquadsReadyForBattle(npcChainEventId) )) {
					throw haxe.lang.HaxeException.wrap(((string) ("Отряды не готовы к бою!") ));
				}
				if (!( queries.isCellAvailable(npcChainEventId, cellId) )) {
					throw haxe.lang.HaxeException.wrap(((string) ("Попытка разгромить недоступную ячейку!") ));
				}
				// Nightmare cells are paid with a consumable instead of money unless progress is
				// reset.
				bool isNightmareCell = queries.isNightmareCell(npcChainEventId, cellId);
				if (isNightmareCell) {
					if (queries.isNightmareConsumablesAbsent()) {
						throw haxe.lang.HaxeException.wrap(((string) ("Не хватает расходников для атаки кошмарной базы") ));
					}
					object costs = ((object) (global::haxe.root._DynamicObject.DynamicObject_Impl_.make("nightmareConsumable", ((object) (1) ))) );
					// Removes exactly one nightmareConsumable, after the absence check above has
					// passed.
					this.context.modules.consumables.removeConsumables(costs, evtedor.ResourceChangeReason.NpcChainNightmareBaseAttack);
				}
				// Normal cell: money only. Nightmare cell without reset: consumable only.
				// Nightmare cell with reset: consumable and money.
				if (!( isNightmareCell ) || (resetProgress)) {
					this.spendMoneyForStartBattle(spendReal);
				}
				// Runs before the stored cell progress is read further down, so whatever the reset
				// changes is already visible when this battle's state is built.
				if (resetProgress) {
					this.context.modules.npcChain.resetNpcChainCellBattleProgress(npcChainEventId, cellId);
				}
				// The chain def entry for this cell names the NPC map and location; storage's
				// map.npcId must match the map or the call throws.
				object chainDef = ((object) (global::haxe.root.Reflect.@field(queries.getChainDef(npcChainEventId), cellId)) );
				string npcMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(chainDef, "npc", 5495265, true), "mapId", 52439447, true));
				object map = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
				string npcId = (map != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(map, "npcId", 543626268, true)) : null;
				if (npcId != npcMapId) {
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("id карты на которую игрок пытается напасть не соответствует id карты из ячейки цепочки: ", npcId), " != "), npcMapId));
				}
				string target = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(chainDef, "npc", 5495265, true), "location", 1699114549, true));
				// Chain battles build defs through a chain-specific converter rather than
				// doConvertDefs.
				evtedor.battle.Defs defs = BattleConverter.convertDefsForNpcChain(this.context, time, npcChainEventId, cellId, target);
				evtedor.Context context = this.context;
				object firstItemsMap = haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
				object firstItems = (firstItemsMap != null) ? haxe.lang.Runtime.getField(firstItemsMap, "items", 1108126720, true) : null;
				if (firstItems == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:252: characters 57-94)");
				}
				evtedor.core.CopyObject.copyObjectDynamic(firstItems);
				object progressSelf = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
				object npcChains = (progressSelf != null) ? haxe.lang.Runtime.getField(progressSelf, "npcChains", 714946835, true) : null;
				object chainState = (npcChains != null) ? haxe.root.Reflect.@field(npcChains, npcChainEventId) : null;
				object cellsProgress = (chainState != null) ? haxe.lang.Runtime.getField(chainState, "cellsProgress", 159742302, true) : null;
				// Saved progress for this cell, if any; a missing chain, progress table or cell
				// entry gives null and falls back to an empty object below.
				object storedProgress = (cellsProgress != null) ? haxe.root.Reflect.@field(cellsProgress, cellId) : null;
				// Actions come from what the event makes available, not from self.actions.
				object availableActions = BattleConverter.getAvailableActions(context, npcChainEventId);
				// Nightmare modifiers for this cell come from the chain queries and replace the
				// default nightmare modifier used by the other start methods.
				object nightmareBattleModifiers = context.modules.npcChain.queries.getNightmareBattleModifier(npcChainEventId, cellId);
				object cellProgress = (storedProgress != null) ? storedProgress : new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				// Chain battles use the squads stored on the chain itself, not self.squads.
				object squadsSelf = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
				object squadsChains = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "npcChains", 714946835, true) : null;
				object squadsChain = (squadsChains != null) ? haxe.root.Reflect.@field(squadsChains, npcChainEventId) : null;
				object squads = (squadsChain != null) ? haxe.lang.Runtime.getField(squadsChain, "squads", 1492251769, true) : null;
				if (squads == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:257: characters 13-74)");
				}
				object itemsMap = haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
				object items = (itemsMap != null) ? haxe.lang.Runtime.getField(itemsMap, "items", 1108126720, true) : null;
				if (items == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/BattleConverter.hx:216: characters 57-94)");
				}
				// Same damage restore as the informers base path: saved damage is applied to a
				// copy of the items, ids missing from the map are skipped, and updateRealHp turns
				// true when any damage record exists.
				object mapItems = evtedor.core.CopyObject.copyObjectDynamic(items);
				bool updateRealHp = false;
				object mapItemDamage = haxe.lang.Runtime.getField(cellProgress, "mapItemDamage", 7357342, true);
				if (mapItemDamage != null) {
					updateRealHp = true;
					int damageKeyIndex = 0;
					haxe.root.Array damageKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(mapItemDamage);
					while (damageKeyIndex < damageKeys.length) {
						string mapItemId = haxe.lang.Runtime.toString(damageKeys.__get(damageKeyIndex));
						damageKeyIndex++;
						if (!haxe.root.Reflect.hasField(mapItems, mapItemId)) {
							continue;
						}
						object item = haxe.root.Reflect.@field(mapItems, mapItemId);
						object damageState = new haxe.lang.DynamicObject(new int[]{1787203203}, new object[]{haxe.root.Reflect.@field(mapItemDamage, mapItemId)}, new int[]{99632527, 790726024}, new double[2]);
						haxe.lang.Runtime.setField(item, "damageState", 1684497186, damageState);
					}
				}
				object battleHeroesDamageState = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				object heroDamage = haxe.lang.Runtime.getField(cellProgress, "heroDamage", 708670473, true);
				if (heroDamage != null) {
					battleHeroesDamageState = heroDamage;
				}
				haxe.lang.Function convertItemFunc = new BattleModule_startNpcChainBattle_239__Fun(mapItems, context);
				evtedor.modules.perks.PerksQueries perksQueries = context.modules.perks.queries;
				// The owner perk provider is EmptyPerkProvider here, so the defending side gets no
				// owner perks; the modifier list is empty.
				evtedor.battle.InitState state = BattleConverter.doConvertState(context, time, mapItems, availableActions, convertItemFunc, target, squads, updateRealHp, false, battleHeroesDamageState, new evtedor.modules.perks.SelfPerkProvider(perksQueries.storage, perksQueries.defs, perksQueries.idsProvider), evtedor.modules.perks.EmptyPerkProvider.instance, "defense", nightmareBattleModifiers, new haxe.root.Array(new object[]{}));
				// Saved energy is scaled by 100 on restore, as in the informers path: 12 becomes
				// 1200.
				object energy = haxe.lang.Runtime.getField(cellProgress, "energy", 2067310792, true);
				if (energy != null) {
					state.energy = haxe.lang.Runtime.toInt(energy) * 100;
				}
				// Rebuilds cast counts from the saved object form into StringMap of IntMap, the
				// reverse of getDamageData's layout.
				object actionCastCountRaw = haxe.lang.Runtime.getField(cellProgress, "actionCastCount", 502415098, true);
				if (actionCastCountRaw != null) {
					haxe.ds.StringMap actionCastCount = new haxe.ds.StringMap();
					int heroIndex = 0;
					haxe.root.Array heroKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(actionCastCountRaw);
					while (heroIndex < heroKeys.length) {
						string heroIdRaw = haxe.lang.Runtime.toString(heroKeys.__get(heroIndex));
						heroIndex++;
						actionCastCount.@set(heroIdRaw, (object) (new haxe.ds.IntMap()));
						int actionIndex = 0;
						haxe.root.Array actionKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.root.Reflect.@field(actionCastCountRaw, heroIdRaw));
						while (actionIndex < actionKeys.length) {
							string actionIdxRaw = haxe.lang.Runtime.toString(actionKeys.__get(actionIndex));
							actionIndex++;
							((haxe.ds.IntMap) (actionCastCount.@get(heroIdRaw))).@set(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(actionIdxRaw)), (object) (haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(haxe.root.Reflect.@field(actionCastCountRaw, heroIdRaw), actionIdxRaw))));
						}
					}
					state.actionCastCount = actionCastCount;
				}
				// Only chain battles set this flag in this module.
				state.killSquadsOnLose = true;
				evtedor.core.DataStorage storage = this.context.storage;
				string defsData = evtedor.core.OrderedSerializer.run(defs);
				string stateData = evtedor.core.OrderedSerializer.run(state);
				// The kind wraps an object with the event id and the cell id; endNpcChainBattle
				// and applyChainLosses read the event id back from it.
				object chainData = new haxe.lang.DynamicObject(new int[]{272066452, 1857932798}, new object[]{npcChainEventId, cellId}, new int[]{}, new double[]{});
				object kind = new haxe.lang.DynamicObject(new int[]{860273504}, new object[]{chainData}, new int[]{}, new double[]{});
				storage._set(new haxe.root.Array(new object[]{"self", "currentBattle"}), new haxe.lang.DynamicObject(new int[]{67859985, 1114002190, 1191829844, 1731068925}, new object[]{stateData, defsData, kind, new haxe.root.Array(new object[]{})}, new int[]{99632527, 2096228120}, new double[]{time, evtedor.battle.State.VERSION}));
			}
		}
		/// <summary>
		/// Turns off the player's shield buff and queues the shieldOff0 tutorial stage at the
		/// bottom of the tutorial queue. startCellBattle calls it for owned mine, story and zone
		/// cells, and startBattleReportBattle always calls it.
		/// </summary>
		public virtual void disableShield() {
			unchecked {
				this.context.modules.buffs.deactivateBuffOfType(((string) ("shield") ));
				this.context.modules.tutorial.setTutorStage(((string) ("shieldOff0") ), evtedor.modules.TutorialPriority.atBottomOfQueue);
			}
		}
		/// <summary>
		/// Finishes the stored battle and returns the result shown to the client. It requires
		/// currentBattle and a result from State.instance. It then runs one end handler chosen by
		/// the kind tag, together with that kind's losses and replay. After that come tournament
		/// processing, resetting and refreshing the rewarded-video data, applying a positive
		/// rating, and stamping battleId and version on the result. currentBattle is deleted last
		/// and changeHandler is told the outcome.
		/// </summary>
		public virtual object endBattle(double time, int duration) {
			unchecked {
				object battleSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object battle = (battleSelf != null) ? haxe.lang.Runtime.getField(battleSelf, "currentBattle", 960054865, true) : null;
				if (battle == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:260: characters 29-75)");
				}
				// The battle engine's result must exist; a battle without a result throws before
				// any storage changes.
				evtedor.battle.ProcessResult result = evtedor.battle.State.instance.getResult();
				if (result == null) {
					throw haxe.lang.HaxeException.wrap(((string) ("Battle result is undefined!") ));
				}
				// addMap and eventTargetType only change in the cellId and clanWarFirstPeriod
				// branches; eventTargetType is saved below as lastBattleType.
				bool addMap = true;
				string eventTargetType = ((string) ("none") );
				string fixedCellId = null;
				object resultForClient = null;
				object enumValue = haxe.lang.Runtime.getField(battle, "kind", 1191829844, true);
				// The name of the kind's first field chooses the branch; any name not listed here
				// throws.
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(enumValue).__get(0))) {
					case "battleReportId":
					{
						// Revenge battles count as pvp for the rewarded-video data.
						eventTargetType = ((string) ("pvp") );
						resultForClient = this.endBattleReportBattle(time, battle, duration, result, haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(enumValue, "battleReportId", 868125447, true)));
						// Losses always go to self.squads for revenge, cell, headhunting and clan
						// war first-day battles. Carrier, clan member and duel club branches do
						// not call applyLosses here.
						this.applyLosses(time, result.squads);
						string replay = evtedor.modules.BattleModule.createReplay(battle, duration);
						// Queues a storeReplay server command with a null first argument, the
						// replay and the battle's startTime.
						this.context.modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("storeReplay", new haxe.root.Array(new object[]{null, replay, haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true)})));
						break;
					}
					
					case "carrier":
					{
						// Carrier battles handle rewards, report and replay inside their own
						// handler.
						resultForClient = this.endClanCarrierBattle(time, battle, haxe.lang.Runtime.getField(enumValue, "carrier", 1287874040, true), result, duration);
						break;
					}
					
					case "cellId":
					{
						string cellId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(enumValue, "cellId", 75664925, true));
						// Kept so changeHandler.battleEnd receives the cell id; it stays null for
						// every other kind.
						fixedCellId = cellId;
						object cellSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
						object cellGlobalMap = (cellSelf != null) ? haxe.lang.Runtime.getField(cellSelf, "globalMap", 1487753465, true) : null;
						object cellOpenCells = (cellGlobalMap != null) ? haxe.lang.Runtime.getField(cellGlobalMap, "openCells", 921025639, true) : null;
						object cellState = (cellOpenCells != null) ? haxe.root.Reflect.@field(cellOpenCells, cellId) : null;
						if (cellState == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:275: characters 35-102)");
						}
						object cellData = this.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
						if (cellData == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:276: characters 31-86)");
						}
						// A cell counts as pvp when it holds a player map and as pve otherwise.
						// Mine cells keep the default "none" whichever side holds them.
						addMap = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true)) != null;
						if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)) != "mine") {
							eventTargetType = ((string) ((( addMap )) ? ("pvp") : ("pve")) );
						}
						resultForClient = this.endCellBattle(time, battle, duration, result, cellId);
						this.applyLosses(time, result.squads);
						// Informers are told about wins on any cell type; the cell def is passed
						// so they can judge it themselves.
						if (result.victory) {
							this.context.modules.informers.notifyBattleVictory(cellData, time);
						}
						break;
					}
					
					case "clanHeadhuntingBD":
					{
						// Headhunting reports the outcome to the server; losses and replay are
						// handled here rather than in the handler.
						resultForClient = this.endClanHeadhuntingBattle(haxe.lang.Runtime.getField(enumValue, "clanHeadhuntingBD", 441082587, true), result);
						this.applyLosses(time, result.squads);
						string replay1 = evtedor.modules.BattleModule.createReplay(battle, duration);
						this.context.modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("storeReplay", new haxe.root.Array(new object[]{null, replay1, haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true)})));
						break;
					}
					
					case "clanMember":
					{
						resultForClient = this.endClanMemberBattle(time, battle, haxe.lang.Runtime.getField(enumValue, "clanMember", 507855568, true), result, duration);
						break;
					}
					
					case "clanWarFirstPeriod":
					{
						// First-day clan war battles always set addMap to false.
						addMap = false;
						resultForClient = this.endClanWarFirstPeriodBattle(haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(enumValue, "clanWarFirstPeriod", 988155775, true)), result.victory);
						this.applyLosses(time, result.squads);
						string replay2 = evtedor.modules.BattleModule.createReplay(battle, duration);
						this.context.modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("storeReplay", new haxe.root.Array(new object[]{null, replay2, haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true)})));
						break;
					}
					
					case "duelClubOpponentBattle":
					{
						// Opponent duel club battles compute their result in the duel club module
						// and pass it back for end processing; no losses are applied here.
						object battleData = haxe.lang.Runtime.getField(enumValue, "duelClubOpponentBattle", 343445219, true);
						resultForClient = this.context.modules.miniGames.duelClub.calculateOpponentBattleResult(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleData, "gameId", 1358533741, true)), time, battleData, result);
						this.context.modules.miniGames.duelClub.processOpponentBaseBattleEnd(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleData, "gameId", 1358533741, true)), time, resultForClient);
						break;
					}
					
					case "duelClubOwnBattle":
					{
						object battleData1 = haxe.lang.Runtime.getField(enumValue, "duelClubOwnBattle", 814660272, true);
						// The client result is a copy of the battle data with a zero rating, so
						// later changes to it (battleId, version) do not touch the stored kind.
						object result1 = evtedor.core.CopyObject.copyObjectDynamic(battleData1);
						resultForClient = new haxe.lang.DynamicObject(new int[]{814660272}, new object[]{result1}, new int[]{998913053}, new double[1]);
						if (result.victory) {
							// On a win the duel club module receives the battle's newModifiers and
							// game id; a loss changes nothing.
							this.context.modules.miniGames.duelClub.processOwnBaseWin(haxe.lang.Runtime.getField(battleData1, "newModifiers", 1955206332, true), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleData1, "gameId", 1358533741, true)), time);
						}
						break;
					}
					
					case "npcChain":
					{
						object battleData2 = haxe.lang.Runtime.getField(enumValue, "npcChain", 860273504, true);
						// The chain handler gets every part of the result it needs, including the
						// data used to save progress on a loss.
						resultForClient = this.endNpcChainBattle(time, battle, battleData2, result.victory, result.squads, result.buildingsHealthLeft, result.triggeredMines, result.defenderHeroHealth, result.remainingEnergy, result.actionCastCount);
						// Chain losses go to the chain's own squads, not self.squads.
						this.applyChainLosses(time, result.squads, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleData2, "chainEventId", 272066452, true)));
						// Once every cell of the chain is done, its heroes are released at this
						// time.
						if (this.context.modules.npcChain.queries.allCellsCompleted(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleData2, "chainEventId", 272066452, true)))) {
							this.context.modules.npcChain.removeAllHeroesFromChain(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleData2, "chainEventId", 272066452, true)), time);
						}
						string replay3 = evtedor.modules.BattleModule.createReplay(battle, duration);
						this.context.modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("storeReplay", new haxe.root.Array(new object[]{null, replay3, haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true)})));
						break;
					}
					
					default:
					{
						throw haxe.lang.HaxeException.wrap(((string) ("invalid choice") ));
					}
				}
				// Runs after every kind of battle, whatever the outcome.
				this.context.modules.tournament.processTournamentStart(time);
				// The previous battle's reward and type are always cleared; they are rewritten
				// below only when this result carries resources, so a battle without resources
				// leaves no stale reward.
				this.context.storage._delete(new haxe.root.Array(new object[]{"self", "rewardedVideoData", "lastBattleReward"}));
				this.context.storage._delete(new haxe.root.Array(new object[]{"self", "rewardedVideoData", "lastBattleType"}));
				object videoSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object rewardedVideoData = (videoSelf != null) ? haxe.lang.Runtime.getField(videoSelf, "rewardedVideoData", 679231703, true) : null;
				object currentRewards = (rewardedVideoData != null) ? haxe.lang.Runtime.getField(rewardedVideoData, "currentRewards", 961698539, true) : null;
				// An ad reward bonus, when present, is used up by any finished battle.
				if (((currentRewards != null) ? haxe.lang.Runtime.getField(currentRewards, "adRewardBonus", 1175380109, true) : null) != null) {
					this.context.storage._delete(new haxe.root.Array(new object[]{"self", "rewardedVideoData", "currentRewards", "adRewardBonus"}));
				}
				if (resultForClient != null) {
					// Only positive rating is applied: a result with rating 0 or below changes
					// nothing.
					if ((int) (haxe.lang.Runtime.getField_f(resultForClient, "rating", 998913053, true)) > 0) {
						this.context.modules.player.changeRating((int) (haxe.lang.Runtime.getField_f(resultForClient, "rating", 998913053, true)));
					}
					object resources = haxe.lang.Runtime.getField(resultForClient, "resources", 967890917, true);
					if (resources != null) {
						this.context.storage._set(new haxe.root.Array(new object[]{"self", "rewardedVideoData", "lastBattleReward"}), resources);
						this.context.storage._set(new haxe.root.Array(new object[]{"self", "rewardedVideoData", "lastBattleType"}), (object) (eventTargetType));
					}
				}
				// A missing userId throws even after all handlers above have already changed
				// storage.
				object userSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				string userId = (userSelf != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(userSelf, "userId", 1106197254, true)) : null;
				if (userId == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:349: characters 27-66)");
				}
				// battleId joins the user id and the battle's start time with an underscore, so
				// two battles by one user differ by start time.
				haxe.lang.Runtime.setField(resultForClient, "battleId", 444777267, (object) (haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(userId, "_"), haxe.lang.Runtime.toString((object) (haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true))))));
				haxe.lang.Runtime.setField(resultForClient, "version", 2096228120, ((object) (evtedor.battle.State.VERSION) ));
				// Deleted only after every handler that needs the record (createReplay,
				// removeCurrentBattleReward, startTime reads) has run.
				this.context.storage._delete(new haxe.root.Array(new object[]{"self", "currentBattle"}));
				this.changeHandler.battleEnd(fixedCellId, result);
				return resultForClient;
			}
		}
		/// <summary>
		/// Sends the headhunting outcome to the server with the clan id, the victory flag, the base
		/// id, the defending user id and the points, and returns those points with a zero rating.
		/// Nothing is granted locally.
		/// </summary>
		public virtual object endClanHeadhuntingBattle(object clanHeadhuntingBD, evtedor.battle.ProcessResult result) {
			unchecked {
				this.context.modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("endHeadhuntingBattle", new haxe.root.Array(new object[]{haxe.lang.Runtime.getField(clanHeadhuntingBD, "clanId", 84724049, true), result.victory, haxe.lang.Runtime.getField(clanHeadhuntingBD, "baseId", 1428688460, true), haxe.lang.Runtime.getField(clanHeadhuntingBD, "userId", 1106197254, true), haxe.lang.Runtime.getField_f(clanHeadhuntingBD, "points", 1999508003, true)})));
				object points = haxe.lang.Runtime.getField_f(clanHeadhuntingBD, "points", 1999508003, true);
				// new double[1] is a zero, so the returned rating is 0 and endBattle applies no
				// rating change.
				return new haxe.lang.DynamicObject(new int[]{98152412}, new object[]{points}, new int[]{998913053}, new double[1]);
			}
		}
		/// <summary>
		/// Ends a battle against a clan war member's base. It updates the deployed and unused flags
		/// of the attack's squads and computes the reward from the stored battleReward with the
		/// hero bonus. It then builds a clanWarBattleBase report and the replay and sends
		/// everything in one endClanMemberBattle server command. The reward is returned to the
		/// client but not added to the player's resources here.
		/// </summary>
		public virtual object endClanMemberBattle(double time, object battle, object clanBattleData, evtedor.battle.ProcessResult result, int duration) {
			unchecked {
				this.setSquadsDeployed((int) (haxe.lang.Runtime.getField_f(clanBattleData, "attackIdx", 1078545749, true)), result);
				object rewardForServer = this.calculateEndBattleReward(haxe.lang.Runtime.getField(clanBattleData, "battleReward", 2141130439, true));
				object owner = haxe.lang.Runtime.getField(this.context.storage.data, "owner", 947296307, true);
				object ownerPlayer = (owner != null) ? haxe.lang.Runtime.getField(owner, "player", 934865761, true) : null;
				string ownerName = (ownerPlayer != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(ownerPlayer, "name", 1224700491, true)) : null;
				// The report names the enemy by enemyId and uses the owner's player name as the
				// map id field, falling back to an empty string when there is none.
				object report = this.createBattleReport("clanWarBattleBase", result, "playerBase", 0, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(clanBattleData, "enemyId", 1394242627, true)), time, false, (ownerName != null) ? ownerName : string.Empty, haxe.lang.Runtime.getField(clanBattleData, "squads", 1492251769, true), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(clanBattleData, "clanId", 84724049, true)));
				string replay = evtedor.modules.BattleModule.createReplay(battle, duration);
				evtedor.core.TransactionManager transaction = this.context.modules.transaction;
				double startTime = haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true);
				bool victory = result.victory;
				object damage = this.getDamage(result);
				// damageDealt is divided by 100 and truncated toward zero: 12345 becomes 123, 99
				// becomes 0.
				transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("endClanMemberBattle", new haxe.root.Array(new object[]{startTime, clanBattleData, rewardForServer, victory, damage, (int) (result.damageDealt / 100.0), report, replay, time})));
				return rewardForServer;
			}
		}
		/// <summary>
		/// Ends a battle against a clan carrier. The reward resources come from the player base
		/// table at the attacker's own level, scaled by the hero bonus through
		/// calculateEndBattleReward. The defender heroes' remaining health is copied into a plain
		/// object. The server gets everything in one endClanCarrierBattle command, and no resources
		/// are granted locally.
		/// </summary>
		public virtual object endClanCarrierBattle(double time, object battle, object carrierBattleData, evtedor.battle.ProcessResult result, int duration) {
			unchecked {
				this.setSquadsDeployed((int) (haxe.lang.Runtime.getField_f(carrierBattleData, "attackIdx", 1078545749, true)), result);
				object testRewardData = null;
				// The carrier reward has no stored cell reward to start from, so one is built from
				// the player base table at the attacker's level.
				object innerResources = this.createResourcesRewardPlayer(this.context.modules.player.getCurrentLevel());
				testRewardData = new haxe.lang.DynamicObject(new int[]{967890917}, new object[]{innerResources}, new int[]{}, new double[]{});
				object reward = this.calculateEndBattleReward(testRewardData);
				object report = this.createBattleReport("clanWarBattleCarrier", result, "clanBase", (int) (haxe.lang.Runtime.getField_f(carrierBattleData, "level", 1919096196, true)), string.Empty, time, false, string.Empty, haxe.lang.Runtime.getField(carrierBattleData, "squads", 1492251769, true), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(carrierBattleData, "clanId", 84724049, true)));
				string replay = evtedor.modules.BattleModule.createReplay(battle, duration);
				object defenderHeroHealth = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				// Turns the result's StringMap of defender hero health into a plain object with
				// int values so it can travel in the server command.
				object heroIterator = new haxe.ds._StringMap.StringMapKeyIterator((haxe.ds.StringMap) (result.defenderHeroHealth));
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(heroIterator, "hasNext", 407283053, null))) {
					string heroKey = haxe.lang.Runtime.toString(haxe.lang.Runtime.callField(heroIterator, "next", 1224901875, null));
					haxe.root.Reflect.setField(defenderHeroHealth, heroKey, (object) (haxe.lang.Runtime.toInt(((haxe.ds.StringMap) (result.defenderHeroHealth)).@get(heroKey))));
				}
				evtedor.core.TransactionManager transaction = this.context.modules.transaction;
				double startTime = haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true);
				bool victory = result.victory;
				object damage = this.getDamage(result);
				transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("endClanCarrierBattle", new haxe.root.Array(new object[]{startTime, carrierBattleData, reward, victory, damage, (int) (result.damageDealt / 100.0), defenderHeroHealth, report, replay, time})));
				return reward;
			}
		}
		/// <summary>
		/// Converts carrier HQ damage into war points by integrating a stepwise rate table. The
		/// table's tillHpPct values plus both endpoints are sorted with the comparator and cut to
		/// the run from resultingHqHp to initialHqHp. Each segment then scores the rate at its
		/// first point times its length. With an ascending order, table points 50 and 100, initial
		/// 100 and result 30 give [30, 50, 100] and rate(30)*20 + rate(50)*50.
		/// </summary>
		public virtual int calcPointsForCarrierDamage(int initialHqHp, int resultingHqHp) {
			unchecked {
				// No loss, or a gain, scores zero without reading the table.
				if (resultingHqHp >= initialHqHp) {
					return 0;
				}
				int wonPoints = 0;
				haxe.root.Array hpPctArr = new haxe.root.Array(new object[]{});
				int pointsIndex = 0;
				haxe.root.Array warPointsTable = ((haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{"clanWar", "carrierWarPoints"}))) );
				while (pointsIndex < warPointsTable.length) {
					hpPctArr.push((object) ((int) (haxe.lang.Runtime.getField_f(warPointsTable.__get(pointsIndex++), "tillHpPct", 63711620, true))));
				}
				// Endpoints are added only when they are not already table points, so no
				// zero-length segment appears twice.
				if (hpPctArr.indexOf(((object) (resultingHqHp) ), null) == -1) {
					hpPctArr.push(((object) (resultingHqHp) ));
				}
				if (hpPctArr.indexOf(((object) (initialHqHp) ), null) == -1) {
					hpPctArr.push(((object) (initialHqHp) ));
				}
				haxe.lang.Function f = ((haxe.lang.Function) (new evtedor.modules.BattleModule_calcPointsForCarrierDamage_428__Fun()) );
				hpPctArr.sort(f);
				// Keeps the points from the resulting value through the initial value, both
				// included.
				hpPctArr = hpPctArr.slice(hpPctArr.indexOf((object) (resultingHqHp), null), (object) (hpPctArr.indexOf((object) (initialHqHp), null) + 1));
				// A cut with fewer than two points has no segment to score, so it throws instead
				// of returning zero.
				if (hpPctArr.length < 2) {
					throw haxe.lang.HaxeException.wrap(((string) ("Не может быть меньше 2-х точек для рассчета") ));
				}
				int pointIndex = 1;
				int pointCount = hpPctArr.length;
				while (pointIndex < pointCount) {
					int i = pointIndex++;
					// Each segment uses the rate at its starting point, found by
					// getWarPointsPerHpPct: for the segment 30→50, the rate for 30 times 20.
					wonPoints += this.getWarPointsPerHpPct(haxe.lang.Runtime.toInt(hpPctArr.__get(i - 1))) * (haxe.lang.Runtime.toInt(hpPctArr.__get(i)) - haxe.lang.Runtime.toInt(hpPctArr.__get(i - 1)));
				}
				return wonPoints;
			}
		}
		/// <summary>
		/// Finds the points-per-percent rate for an HQ health percent. It walks carrierWarPoints in
		/// table order and stops at the first row whose tillHpPct is at most the given percent. If
		/// no row matches, the last row is used. With rows 75, 50, 0, a percent of 60 picks row 50
		/// and a percent of 10 picks row 0. Only an empty table throws.
		/// </summary>
		public virtual int getWarPointsPerHpPct(int carrierHpPct) {
			unchecked {
				object relevantPointsForHp = null;
				int pointsIndex = 0;
				haxe.root.Array warPointsTable = ((haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{"clanWar", "carrierWarPoints"}))) );
				while (pointsIndex < warPointsTable.length) {
					object warPoints = warPointsTable.__get(pointsIndex);
					pointsIndex++;
					// Set before the test, so after a full pass without a match it holds the last
					// row.
					relevantPointsForHp = warPoints;
					if ((int) (haxe.lang.Runtime.getField_f(warPoints, "tillHpPct", 63711620, true)) <= carrierHpPct) {
						break;
					}
				}
				if (relevantPointsForHp == null) {
					throw haxe.lang.HaxeException.wrap(((string) ("Не могу вычислить очки за процент разрушения HQ. Проверьте дефы") ));
				}
				return (int) (haxe.lang.Runtime.getField_f(relevantPointsForHp, "pointsPerPct", 789815495, true));
			}
		}
		/// <summary>
		/// Records, for one clan war attack, which squads took part. Squads from the result that
		/// also appear in clanWarSquads under this attack index are marked deployed when they
		/// entered the battle. Otherwise they are marked unused and their heroId is removed. An
		/// attack index with no stored entry changes nothing.
		/// </summary>
		public virtual void setSquadsDeployed(int attackIdx, evtedor.battle.ProcessResult result) {
			unchecked {
				object selfData = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object clanWarSquads = (selfData != null) ? haxe.lang.Runtime.getField(selfData, "clanWarSquads", 414590219, true) : null;
				object squadClanWarData = (clanWarSquads != null) ? haxe.root.Reflect.@field(clanWarSquads, haxe.root.Std.@string((object) attackIdx)) : null;
				if (squadClanWarData != null) {
					haxe.root.Array squadIdList = new haxe.root.Array(new object[]{});
					object squadIterator = new haxe.ds._IntMap.IntMapKeyIterator((haxe.ds.IntMap) (result.squads));
					while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(squadIterator, "hasNext", 407283053, null))) {
						squadIdList.push((object) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.callField(squadIterator, "next", 1224901875, null))));
					}
					// Squad ids are sorted before the writes so storage is updated in the same
					// order on every run.
					System.Array.Sort(((System.Array) (squadIdList.__a) ), 0, squadIdList.length);
					int squadIndex = 0;
					while (squadIndex < squadIdList.length) {
						int squadId = haxe.lang.Runtime.toInt(squadIdList.__get(squadIndex));
						++squadIndex;
						// Result squads that this attack does not list are skipped.
						if (!haxe.root.Reflect.hasField(squadClanWarData, haxe.root.Std.@string((object) squadId))) {
							continue;
						}
						if (((evtedor.battle.SquadResult) (((haxe.ds.IntMap) (result.squads)).@get(squadId))).deployed) {
							this.context.storage._set(new haxe.root.Array(new object[]{"self", "clanWarSquads", haxe.root.Std.@string((object) attackIdx), haxe.root.Std.@string((object) squadId), "deployed"}), (object) (true));
						}
						else {
							this.context.storage._set(new haxe.root.Array(new object[]{"self", "clanWarSquads", haxe.root.Std.@string((object) attackIdx), haxe.root.Std.@string((object) squadId), "unused"}), (object) (true));
							this.context.storage._delete(new haxe.root.Array(new object[]{"self", "clanWarSquads", haxe.root.Std.@string((object) attackIdx), haxe.root.Std.@string((object) squadId), "heroId"}));
						}
					}
				}
			}
		}
		/// <summary>
		/// Copies the result's buildings map into a plain object keyed by the building id as a
		/// string. The values are the health left in each building, not the damage dealt, and
		/// callers send this object to the server.
		/// </summary>
		public virtual object getDamage(evtedor.battle.ProcessResult result) {
			unchecked {
				object damage = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				object buildingIterator = new haxe.ds._IntMap.IntMapKeyIterator((haxe.ds.IntMap) (result.buildingsHealthLeft));
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(buildingIterator, "hasNext", 407283053, null))) {
					int buildingId = haxe.lang.Runtime.toInt(haxe.lang.Runtime.callField(buildingIterator, "next", 1224901875, null));
					haxe.root.Reflect.setField(damage, haxe.root.Std.@string((object) buildingId), (object) (haxe.lang.Runtime.toInt(((haxe.ds.IntMap) (result.buildingsHealthLeft)).@get(buildingId))));
				}
				return damage;
			}
		}
		/// <summary>
		/// Applies the end of a global map cell battle and returns the client reward. It always
		/// queues unlockMap for player cells, updates the attack counter and adjusts NPC rating
		/// when it applies. On a win it computes and grants rewards, marks revenge reports, runs
		/// the per-type capture logic and records the new owner. On a loss at an informers base it
		/// can save the damage. Finally it stores the replay, either with a report for the
		/// defending player or as a revenge or plain replay.
		/// </summary>
		public virtual object endCellBattle(double time, object battle, int duration, evtedor.battle.ProcessResult result, string cellId) {
			unchecked {
				object cellSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object globalMap = (cellSelf != null) ? haxe.lang.Runtime.getField(cellSelf, "globalMap", 1487753465, true) : null;
				object openCells = (globalMap != null) ? haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true) : null;
				object cellState = (openCells != null) ? haxe.root.Reflect.@field(openCells, cellId) : null;
				if (cellState == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:486: characters 27-87)");
				}
				object cellData = this.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
				if (cellData == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:487: characters 23-71)");
				}
				object userSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				string userId = (userSelf != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(userSelf, "userId", 1106197254, true)) : null;
				if (userId == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:488: characters 22-61)");
				}
				string playerMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true));
				object map = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
				// ownerMapId is the owner stored on the loaded map; together with playerMapId it
				// decides below whether this was a fight against a player.
				string ownerMapId = (map != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(map, "owner", 947296307, true)) : null;
				// A player's map is released whatever the outcome, through an unlockMap service
				// keyed by this user.
				if (playerMapId != null) {
					this.context.modules.transaction.changes.push(evtedor.core.Change.CreateService("unlockMap", "user", userId, new haxe.lang.DynamicObject(new int[]{52439447}, new object[]{playerMapId}, new int[]{}, new double[]{})));
				}
				// The result for a loss: only a zero rating, so endBattle applies no rating
				// change.
				object reward = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{998913053}, new double[1]);
				// A win clears the failed-attack counter; a loss adds one to it, treating a
				// missing counter as 0, so 0 becomes 1 and 3 becomes 4.
				if (result.victory) {
					this.context.storage._delete(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "attackAttemptCounter"}));
				}
				else {
					object counterSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object counterGlobalMap = (counterSelf != null) ? haxe.lang.Runtime.getField(counterSelf, "globalMap", 1487753465, true) : null;
					object counterOpenCells = (counterGlobalMap != null) ? haxe.lang.Runtime.getField(counterGlobalMap, "openCells", 921025639, true) : null;
					object counterCell = (counterOpenCells != null) ? haxe.root.Reflect.@field(counterOpenCells, cellId) : null;
					object attemptCounter = (counterCell != null) ? haxe.lang.Runtime.getField(counterCell, "attackAttemptCounter", 18388823, true) : null;
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "attackAttemptCounter"}), (object) (((attemptCounter != null) ? haxe.lang.Runtime.toInt(attemptCounter) : 0) + 1));
				}
				// NPC rating changes on a win or when all squads died, and isHard comes from the
				// cell's npcMapHard flag (missing counts as false). A loss where some squads
				// survived leaves the NPC rating alone.
				if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "npcMapId", 1890799606, true)) != null) {
					if (result.victory || result.areAllSquadsDead()) {
						object isHard = haxe.lang.Runtime.getField(cellState, "npcMapHard", 2138349510, true);
						this.context.modules.player.modifyNpcRating(result.victory, isHard != null && haxe.lang.Runtime.toBool(isHard));
					}
				}
				// Counts as a fight against a player only when the map has an owner and the cell
				// names a player map.
				bool isPlayer = ownerMapId != null && haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true)) != null;
				string applyRevenge = null;
				// Win path, in order: the reward with hero bonus, piggy bank, temporary-buff
				// consumables, informers, league bonus and clan chest for player cells, resource
				// limits, then resources, reputation and consumables granted under one reason,
				// rating, revenge marking, per-type logic and capture bookkeeping. Changing this
				// order changes what gets scaled, capped and granted.
				if (result.victory) {
					object battleReward = haxe.lang.Runtime.getField(cellState, "battleReward", 2141130439, true);
					if (battleReward == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:514: characters 47-78)");
					}
					// Scales the cell's stored resources by the heroes' bonus, copies reputation
					// and rolls each consumable's drop chance.
					reward = this.calculateEndBattleReward(battleReward);
					object battleReward1 = haxe.lang.Runtime.getField(cellState, "battleReward", 2141130439, true);
					if (battleReward1 == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:515: characters 13-44)");
					}
					object innerResources = haxe.lang.Runtime.getField(battleReward1, "resources", 967890917, true);
					if (innerResources != null) {
						// The piggy bank receives the cell's original resources, not the
						// bonus-scaled ones, and its answer is attached to the reward for the
						// client.
						haxe.lang.Runtime.setField(reward, "piggyBankResources", 1520609897, this.context.modules.piggyBank.putResources(innerResources, time));
					}
					if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)) == "temporaryBuff") {
						// Adds the cell's reward consumable, scaled by the heroes used, to the
						// reward's consumables.
						this.modifyTemporaryBuffEndBattleReward(reward, CastTools.to_TemporaryBuffCell(cellState), new haxe.ds._IntMap.IntMapKeyIterator((haxe.ds.IntMap) (result.squads)));
					}
					// The informers module may return a different reward object, so every later
					// step works on whatever it returns.
					reward = this.context.modules.informers.tryAddInformersToResult(time, cellData, new haxe.ds._IntMap.IntMapKeyIterator((haxe.ds.IntMap) (result.squads)), reward);
					string cellPlayerId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerId", 1213433244, true));
					if (playerMapId != null) {
						// The league bonus and clan chest apply to player cells, except a mine
						// that had no owner before this battle.
						if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)) != "mine" || cellPlayerId != null) {
							object innerResources1 = haxe.lang.Runtime.getField(reward, "resources", 967890917, true);
							if (innerResources1 != null) {
								haxe.lang.Runtime.setField(reward, "resources", 967890917, this.applyLeagueResourceRewardBonus(innerResources1));
							}
							object clanSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
							if (((clanSelf != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(clanSelf, "clanId", 84724049, true)) : null) != null) {
								evtedor.core.TransactionManager clanTransaction = this.context.modules.transaction;
								// Clan chest points per pvp win are read from defs and sent to the
								// server only when the player is in a clan.
								int pointsPerWin = haxe.lang.Runtime.toInt(this.context.defs._get(new haxe.root.Array(new object[]{"clanChest", "pointsPerWin", "pvp"})));
								clanTransaction.changes.push(evtedor.core.Change.ExecuteServerCommand("tryAddClanChestPoints", new haxe.root.Array(new object[]{time, pointsPerWin})));
							}
						}
					}
					// Resource limits apply to every cell type except mines: any resource whose
					// limit is 0 or below is set to 0.
					if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)) != "mine") {
						object innerResources2 = haxe.lang.Runtime.getField(reward, "resources", 967890917, true);
						if (innerResources2 != null) {
							haxe.lang.Runtime.setField(reward, "resources", 967890917, this.calculateRewardResourceWithResourceLimits(innerResources2));
						}
					}
					// Maps the cell type to a victory type for the resource change reason; a type
					// not listed leaves it null.
					evtedor.BattleVictoryType victoryType = null;
					switch (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true))) {
						case "beachBase":
						{
							throw haxe.lang.HaxeException.wrap(((string) ("Не реализовано!") ));
						}
						
						case "clanBase":
						{
							victoryType = evtedor.BattleVictoryType.ClanBase;
							break;
						}
						
						case "clanHeadhuntingBase":
						{
							victoryType = evtedor.BattleVictoryType.Zone;
							break;
						}
						
						case "decor":
						{
							throw haxe.lang.HaxeException.wrap(((string) ("battle in the decor cell, really?") ));
						}
						
						case "informersBase":
						{
							victoryType = evtedor.BattleVictoryType.Informant;
							break;
						}
						
						case "militaryBase":
						{
							throw haxe.lang.HaxeException.wrap(((string) ("Не реализовано!") ));
						}
						
						case "mine":
						{
							victoryType = evtedor.BattleVictoryType.Mine;
							break;
						}
						
						case "npcChain":
						{
							victoryType = evtedor.BattleVictoryType.Zone;
							break;
						}
						
						case "story":
						{
							victoryType = evtedor.BattleVictoryType.Story;
							break;
						}
						
						case "heroPartsCell":
						case "mission":
						case "playerBase":
						case "temporaryBuff":
						case "zone":
						{
							victoryType = evtedor.BattleVictoryType.Zone;
							break;
						}
					}
					// One reason is shared by the resource, reputation and consumable grants
					// below.
					evtedor.ResourceChangeReason reason = evtedor.ResourceChangeReason.BattleVictory(isPlayer, victoryType);
					object innerResources3 = haxe.lang.Runtime.getField(reward, "resources", 967890917, true);
					if (innerResources3 != null) {
						this.context.modules.player.addResources(innerResources3, reason);
					}
					object innerReputation = haxe.lang.Runtime.getField(reward, "reputation", 1779036217, true);
					if (innerReputation != null) {
						this.context.modules.player.addReputation(innerReputation, reason);
					}
					// Each won consumable pack is added on its own with its id and count.
					haxe.root.Array consumables = ((haxe.root.Array) (haxe.lang.Runtime.getField(reward, "consumables", 1021241968, true)) );
					if (consumables != null) {
						int consumableIndex = 0;
						while (consumableIndex < consumables.length) {
							object consumablePack = consumables.__get(consumableIndex);
							consumableIndex++;
							this.context.modules.consumables.addOneConsumable(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(consumablePack, "id", 23515, true)), (int) (haxe.lang.Runtime.getField_f(consumablePack, "count", 1248019663, true)), reason);
						}
					}
					// Rating comes from the table chosen by getRatingReward for this cell at the
					// player's level; endBattle applies it only when positive.
					haxe.lang.Runtime.setField_f(reward, "rating", 998913053, ((double) (this.getWinRating(cellId)) ));
					object reportsSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object battleReports = (reportsSelf != null) ? haxe.lang.Runtime.getField(reportsSelf, "battleReports", 755030759, true) : null;
					// A missing battleReports object throws here, after the rewards above were
					// already granted.
					if (battleReports == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:560: characters 27-73)");
					}
					// Revenge matching uses the cell's NPC map id, or else its player map id; a
					// cell with neither throws.
					string targetMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "npcMapId", 1890799606, true));
					if (targetMapId == null) {
						string cellPlayerMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true));
						if (cellPlayerMapId != null) {
							targetMapId = cellPlayerMapId;
						}
						else {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:562: characters 40-70)");
						}
					}
					// Every report on this cell and map that is not yet marked as a successful
					// revenge is marked now. applyRevenge ends up holding the last matching key in
					// key order and is used below as the revenge id for the replay.
					int reportIndex = 0;
					haxe.root.Array reportKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(battleReports);
					while (reportIndex < reportKeys.length) {
						string reportKey = haxe.lang.Runtime.toString(reportKeys.__get(reportIndex));
						reportIndex++;
						object report = haxe.root.Reflect.@field(battleReports, reportKey);
						bool matches = false;
						if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(report, "targetCellId", 1090963534, true)) == cellId && haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(report, "targetMapId", 326631558, true)) == targetMapId) {
							object successfullRevenge = haxe.lang.Runtime.getField(report, "successfullRevenge", 808238840, true);
							matches = !(successfullRevenge != null && haxe.lang.Runtime.toBool(successfullRevenge));
						}
						if (matches) {
							applyRevenge = reportKey;
							this.context.storage._set(new haxe.root.Array(new object[]{"self", "battleReports", reportKey, "successfullRevenge"}), (object) (true));
						}
					}
					// Per-type capture logic; types not listed have none.
					switch (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true))) {
						case "heroPartsCell":
						{
							object cellBattleReward = haxe.lang.Runtime.getField(cellState, "battleReward", 2141130439, true);
							if (cellBattleReward == null) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:602: characters 40-71)");
							}
							object heroCellRewardDefinition = haxe.lang.Runtime.getField(cellBattleReward, "heroCellReward", 1003179851, true);
							if (heroCellRewardDefinition != null) {
								// The cell's reward for this battle is tagged by its first field:
								// abilities gives an ability card, parts gives hero parts,
								// anything else throws.
								switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(heroCellRewardDefinition).__get(0))) {
									case "abilities":
									{
										object abilityReward = haxe.lang.Runtime.getField(heroCellRewardDefinition, "abilities", 1370543240, true);
										object rewardResourceChangeReason = this.context.modules.player.createResourceChangeStat(evtedor.ResourceChangeReason.HeroPartsCellBattle, null);
										// The current group and the abilities already taken in it
										// come from this cell's record; a cell without a record
										// starts at group 0 with an empty list.
										int currentRewardGroup = 0;
										haxe.root.Array rewardsTaken = new haxe.root.Array();
										object recordSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
										object records = (recordSelf != null) ? haxe.lang.Runtime.getField(recordSelf, "heroCellRewardAbilitiesRecord", 517831214, true) : null;
										object record = (records != null) ? haxe.root.Reflect.@field(records, cellId) : null;
										if (record != null) {
											currentRewardGroup = (int) (haxe.lang.Runtime.getField_f(record, "currentGroup", 1627428934, true));
											object rewardTaken = haxe.lang.Runtime.getField(record, "rewardsTaken", 1058098563, true);
											if (rewardTaken != null && haxe.root.Reflect.hasField(rewardTaken, haxe.root.Std.@string((object) currentRewardGroup))) {
												// The taken list is copied so storage's own array is
												// not changed before the _set below.
												rewardsTaken = (haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic((haxe.root.Array) (haxe.root.Reflect.@field(rewardTaken, haxe.root.Std.@string((object) currentRewardGroup)))));
											}
										}
										// The ability just won is added to the current group's
										// taken list, which getHeroCellReward uses to skip
										// abilities already given.
										rewardsTaken.push(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(abilityReward, "defId", 1461859584, true)));
										this.context.storage._set(new haxe.root.Array(new object[]{"self", "heroCellRewardAbilitiesRecord", cellId, "rewardsTaken", haxe.root.Std.@string((object) currentRewardGroup)}), (object) (rewardsTaken));
										object innerDefinition = haxe.lang.Runtime.getField(CastTools.as_GlobalMapCellHeroPartsDef(cellData), "heroCellReward", 1003179851, true);
										if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(innerDefinition).__get(0)) == "abilities") {
											// Groups advance in a cycle through heroAbilitiesPack:
											// with 3 groups, group 0 goes to 1, and group 2 goes
											// back to 0. If the cell def no longer gives
											// abilities, the group resets to 0.
											if (currentRewardGroup + 1 >= ((haxe.root.Array) (haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(innerDefinition, "abilities", 1370543240, true), "heroAbilitiesPack", 847699751, true))).length) {
												currentRewardGroup = 0;
											}
											else {
												currentRewardGroup++;
											}
										}
										else {
											currentRewardGroup = 0;
										}
										this.context.storage._set(new haxe.root.Array(new object[]{"self", "heroCellRewardAbilitiesRecord", cellId, "currentGroup"}), (object) (currentRewardGroup));
										// Grants one card of the won ability at its level, counted
										// under the HeroPartsCellBattle reason.
										this.context.modules.heroAbilities.addHeroAbilityCardItems(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(abilityReward, "defId", 1461859584, true)), (int) (haxe.lang.Runtime.getField_f(abilityReward, "level", 1919096196, true)), 1, rewardResourceChangeReason);
										haxe.root.Array chestResults = ((haxe.root.Array) (haxe.lang.Runtime.getField(reward, "chestResults", 180003893, true)) );
										// The ability card is pushed onto the reward's
										// chestResults; a reward without that array throws.
										if (chestResults == null) {
											throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:629: characters 29-55)");
										}
										string abilityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(abilityReward, "defId", 1461859584, true));
										int abilityLevel = (int) (haxe.lang.Runtime.getField_f(abilityReward, "level", 1919096196, true));
										object abilityCard = new haxe.lang.DynamicObject(new int[]{23515}, new object[]{abilityId}, new int[]{1919096196}, new double[]{abilityLevel});
										chestResults.push(new haxe.lang.DynamicObject(new int[]{693999296}, new object[]{abilityCard}, new int[]{}, new double[]{}));
										break;
									}
									
									case "parts":
									{
										object partsReward = haxe.lang.Runtime.getField(heroCellRewardDefinition, "parts", 1029017888, true);
										// Adds the won hero parts at this time, passing an option
										// object with a single true flag, and converts the
										// module's answer for the client.
										object heroData = this.context.modules.heroes.addHeroParts(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(partsReward, "defId", 1461859584, true)), (int) (haxe.lang.Runtime.getField_f(partsReward, "amount", 1426264536, true)), new haxe.lang.DynamicObject(new int[]{1365530336}, new object[]{true}, new int[]{}, new double[]{}), time);
										object convertedData = this.context.modules.heroes.convertAddHeroPartsResult((object) ((int) (haxe.lang.Runtime.getField_f(heroData, "heroId", 138734197, true))), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(partsReward, "defId", 1461859584, true)), heroData);
										haxe.root.Array partsChestResults = ((haxe.root.Array) (haxe.lang.Runtime.getField(reward, "chestResults", 180003893, true)) );
										if (partsChestResults == null) {
											throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:607: characters 29-55)");
										}
										partsChestResults.push(new haxe.lang.DynamicObject(new int[]{1472908557}, new object[]{convertedData}, new int[]{}, new double[]{}));
										break;
									}
									
									default:
									{
										throw haxe.lang.HaxeException.wrap(((string) ("invalid choice") ));
									}
								}
							}
							break;
						}
						
						case "mine":
						{
							// Capturing a mine gives this user ownership of the loaded map before
							// the mine is upgraded.
							this.context.storage._set(new haxe.root.Array(new object[]{"map", "owner"}), (object) (userId));
							object mineMap = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
							object mineItems = (mineMap != null) ? haxe.lang.Runtime.getField(mineMap, "items", 1108126720, true) : null;
							if (mineItems == null) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:576: characters 49-86)");
							}
							// A copy of the items taken before the upgrade, so the comparison
							// below sees the old levels.
							object preMineUpgradeData = evtedor.core.CopyObject.copyObjectDynamic(mineItems);
							// The upgrade returns the new mine level, which captureMine records.
							int mineLevel = this.context.modules.map.upgradeMine(time);
							object newMineMap = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
							object newMineItems = (newMineMap != null) ? haxe.lang.Runtime.getField(newMineMap, "items", 1108126720, true) : null;
							if (newMineItems == null) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:578: characters 36-73)");
							}
							object newMineUpgradeData = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
							object mineUpgradeLog = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
							int mineKeyIndex = 0;
							haxe.root.Array mineKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(newMineItems);
							// Compares items after the upgrade with the copy: items that are new
							// have their level recorded in newMineUpgradeData, and items whose
							// level changed go into mineUpgradeLog. Items that did not change
							// appear in neither.
							while (mineKeyIndex < mineKeys.length) {
								string key = haxe.lang.Runtime.toString(mineKeys.__get(mineKeyIndex));
								mineKeyIndex++;
								if (!haxe.root.Reflect.hasField(preMineUpgradeData, key)) {
									haxe.root.Reflect.setField(newMineUpgradeData, key, (object) ((int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(newMineItems, key), "level", 1919096196, true))));
								}
								else if ((int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(preMineUpgradeData, key), "level", 1919096196, true)) != (int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(newMineItems, key), "level", 1919096196, true))) {
									haxe.root.Reflect.setField(mineUpgradeLog, key, (object) ((int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(newMineItems, key), "level", 1919096196, true))));
								}
							}
							// Both results are kept under map.mineUpgrades for this cell id.
							this.context.storage._set(new haxe.root.Array(new object[]{"map", "mineUpgrades", cellId}), (object) (new haxe.lang.DynamicObject(new int[]{493830808, 1700196224}, new object[]{mineUpgradeLog, newMineUpgradeData}, new int[]{}, new double[]{})));
							this.context.modules.globalMap.captureMine(time, cellId, mineLevel);
							// Another player's mine holder is notified only when the cell held a
							// player map.
							if (playerMapId != null) {
								this.sendCaptureMine(playerMapId);
							}
							break;
						}
						
						case "story":
						case "zone":
						{
							// Zone tribute is brought up to date before the captured count goes
							// up.
							this.context.modules.globalMap.updateZoneTribute(time);
							object zoneSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
							object zoneGlobalMap = (zoneSelf != null) ? haxe.lang.Runtime.getField(zoneSelf, "globalMap", 1487753465, true) : null;
							object capturedZoneCount = (zoneGlobalMap != null) ? haxe.lang.Runtime.getField(zoneGlobalMap, "capturedZoneCount", 852253189, true) : null;
							// A missing capturedZoneCount counts as 0, so the first capture stores
							// 1.
							this.context.storage._set(new haxe.root.Array(new object[]{"self", "globalMap", "capturedZoneCount"}), (object) (((capturedZoneCount != null) ? haxe.lang.Runtime.toInt(capturedZoneCount) : 0) + 1));
							break;
						}
						
						default:
						{
							break;
						}
					}
					// takeoverTime starts the cooldown that startCellBattle checks, and playerId
					// makes the cell this user's so they cannot attack it again; npcMapId is
					// removed.
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "takeoverTime"}), (object) (time));
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "playerId"}), (object) (userId));
					this.context.storage._delete(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "npcMapId"}));
					// Clears the stored reward of the current battle, which needs currentBattle
					// still present; endBattle deletes it only afterwards.
					this.context.modules.battle.removeCurrentBattleReward();
					object takenCount = haxe.lang.Runtime.getField(cellState, "takenCount", 941034760, true);
					// takenCount counts captures, a missing value counting as 0.
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "takenCount"}), (object) (((takenCount != null) ? haxe.lang.Runtime.toInt(takenCount) : 0) + 1));
					bool isPlayerCell = playerMapId != null;
					this.context.modules.commandEvents.events.push(evtedor.Event.CaptureCell(result, cellId, isPlayerCell));
					object level = haxe.lang.Runtime.getField(cellState, "level", 1919096196, true);
					// BattleEnd carries the cell's level, or 0 when the cell has none.
					this.context.modules.commandEvents.events.push(evtedor.Event.BattleEnd(result, isPlayerCell, (level != null) ? haxe.lang.Runtime.toInt(level) : 0));
					this.changeHandler.cellCaptured(cellId);
					if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)) == "heroPartsCell") {
						// After a hero parts cell is won, the server is asked to look for a new
						// opponent for it.
						this.context.modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("findZoneOpponents", new haxe.root.Array(new object[]{new haxe.root.Array(new object[]{cellId}), true})));
					}
					else if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)) == "temporaryBuff") {
						// A temporary buff cell picks its next reward consumable right after being
						// captured.
						object rewardConsumable = this.context.modules.globalMap.chooseTemporaryBuffCellRewardConsumable(cellData);
						this.context.storage._set(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "rewardConsumable"}), rewardConsumable);
					}
				}
				else if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)) == "informersBase" && haxe.lang.Runtime.toBool(this.context.defs._get(new haxe.root.Array(new object[]{"informersEvent", "saveDamage"})))) {
					object saveDamage = this.getDamageData(result.buildingsHealthLeft, result.triggeredMines, result.defenderHeroHealth, result.remainingEnergy, result.actionCastCount);
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "informers", "savedDamage"}), saveDamage);
				}
				// A replay is stored only when the result has buildings health data.
				if (result.buildingsHealthLeft != null) {
					string replay = evtedor.modules.BattleModule.createReplay(battle, duration);
					if (isPlayer) {
						// For the defender's report, a zone cell counts as playerBase and any
						// other type keeps its own name; the defender may take revenge only after
						// losing a playerBase.
						string playerTargetType = (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true)) == "zone") ? "playerBase" : haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellData, "type", 1292432058, true));
						bool actuallyReplay = playerTargetType == "playerBase" && result.victory;
						object squadsSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
						object squads = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "squads", 1492251769, true) : null;
						if (squads == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:676: characters 30-69)");
						}
						string enemyMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true));
						if (enemyMapId == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:677: characters 29-59)");
						}
						// The report goes to the enemy's map, with this player's own squads used
						// for the squad entries.
						object reportForEnemy = this.createBattleReport("player", result, playerTargetType, 0, string.Empty, time, actuallyReplay, enemyMapId, squads, null);
						evtedor.core.TransactionManager transaction = this.context.modules.transaction;
						object damage = this.getDamage(result);
						bool defenderWon = !result.victory;
						object revengeId = haxe.root.Std.parseInt(applyRevenge);
						// One server command stores the replay and sends the result to the
						// defender: owner map, enemy map, time, buildings health left, whether the
						// defender won, the report, the replay, the revenge report id and the
						// start time.
						transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("storeReplayAndSendBattleResult", new haxe.root.Array(new object[]{ownerMapId, enemyMapId, time, damage, defenderWon, reportForEnemy, replay, revengeId, haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true)})));
					}
					else if (applyRevenge != null) {
						evtedor.core.TransactionManager revengeTransaction = this.context.modules.transaction;
						object revengeReportId = haxe.root.Std.parseInt(applyRevenge);
						revengeTransaction.changes.push(evtedor.core.Change.ExecuteServerCommand("storeReplay", new haxe.root.Array(new object[]{revengeReportId, replay, haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true)})));
					}
					else {
						this.context.modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("storeReplay", new haxe.root.Array(new object[]{null, replay, haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true)})));
					}
				}
				return reward;
			}
		}
		/// <summary>
		/// Ends an NPC chain battle and returns the chain reward for the client. The reward starts
		/// with an empty chests array, an empty npcChainReward and a zero rating. If the event def
		/// is missing it comes back as it is. A win with chain state adds cell points, the health
		/// bonus, streak and score milestone rewards and the nightmare chest, then completes the
		/// cell. A loss resets the streak and may save progress.
		/// </summary>
		public virtual object endNpcChainBattle(double time, object battle, object battleData, bool victory, haxe.ds.IntMap squads, haxe.ds.IntMap damage, haxe.root.Array triggeredMines, haxe.ds.StringMap defenderHeroHealth, int remainingEnergy, haxe.ds.StringMap castCounts) {
			unchecked {
				object reward = null;
				object emptyRewardChainResources = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				reward = new haxe.lang.DynamicObject(new int[]{974865042, 1900024559}, new object[]{new haxe.root.Array(new object[]{}), emptyRewardChainResources}, new int[]{998913053}, new double[1]);
				string chainEventId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleData, "chainEventId", 272066452, true));
				string chainCellId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleData, "chainCellId", 1857932798, true));
				object eventDef = this.context.defs._get(new haxe.root.Array(new object[]{"npcChains", "events", chainEventId}));
				if (eventDef == null) {
					return reward;
				}
				if (victory) {
					object stateSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object npcChains = (stateSelf != null) ? haxe.lang.Runtime.getField(stateSelf, "npcChains", 714946835, true) : null;
					object chainState = (npcChains != null) ? haxe.root.Reflect.@field(npcChains, chainEventId) : null;
					if (chainState != null) {
						object scoresSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
						object npcChainScores = (scoresSelf != null) ? haxe.lang.Runtime.getField(scoresSelf, "npcChainScores", 730950753, true) : null;
						object chainScores = (npcChainScores != null) ? haxe.root.Reflect.@field(npcChainScores, chainEventId) : null;
						if (chainScores == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:699: characters 29-101)");
						}
						// The score before this battle's points are added; the score milestone
						// check below compares it with the score after.
						int chainScore = (int) (haxe.lang.Runtime.getField_f(chainScores, "points", 1999508003, true));
						object stage = this.context.modules.npcChain.queries.getCurrentStage(chainEventId);
						object chainDef = this.context.defs._get(new haxe.root.Array(new object[]{"npcChains", "chains", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(stage, "chain", 1169396993, true))}));
						if (chainDef == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:704: characters 32-93)");
						}
						// Points for the cell come from the chain of the current stage, read by
						// the cell id.
						int pointsReward = (int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(chainDef, chainCellId), "rewardPoints", 1370578674, true));
						this.context.modules.npcChain.addPoints(chainEventId, pointsReward, time);
						object rewardNpcChain = haxe.lang.Runtime.getField(reward, "npcChainReward", 1900024559, true);
						if (rewardNpcChain == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:708: characters 17-45)");
						}
						haxe.lang.Runtime.setField(rewardNpcChain, "points", 1999508003, (object) (pointsReward));
						int lostHealth = 0;
						int totalHealth = 0;
						int squadKeyIndex = 0;
						// Health share: for each squad stored on the chain, the result adds hero
						// and unit health. Lost hero health counts only when saved health is 0 or
						// more, and saved unit health is capped at the starting health. For a hero
						// 100 → 40 and units [50, 50] → [50, 10], the total is 200, 100 is lost,
						// and 50% remains.
						haxe.root.Array squadKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(chainState, "squads", 1492251769, true));
						while (squadKeyIndex < squadKeys.length) {
							evtedor.battle.SquadResult currentRecord = (evtedor.battle.SquadResult) (squads.@get(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(haxe.lang.Runtime.toString(squadKeys.__get(squadKeyIndex++))))));
							// Squads on the chain that did not take part in the battle have no
							// result and are skipped.
							if (currentRecord == null) {
								continue;
							}
							if (currentRecord.initialHeroHealth > 0) {
								totalHealth += currentRecord.initialHeroHealth;
								if (currentRecord.savedHeroHealth >= 0) {
									lostHealth += currentRecord.initialHeroHealth - currentRecord.savedHeroHealth;
								}
							}
							int unitIndex = 0;
							int unitCount = currentRecord.initialUnitHealths.length;
							while (unitIndex < unitCount) {
								int unit = unitIndex++;
								int initialUnitHealth = haxe.lang.Runtime.toInt(currentRecord.initialUnitHealths.__get(unit));
								totalHealth += initialUnitHealth;
								// Units with no saved health entry count as having lost nothing.
								if (currentRecord.savedUnitHealthes.length > unit) {
									int savedUnitHealth = haxe.lang.Runtime.toInt(currentRecord.savedUnitHealthes.__get(unit));
									lostHealth += initialUnitHealth - ((initialUnitHealth >= savedUnitHealth) ? savedUnitHealth : initialUnitHealth);
								}
							}
						}
						object stageData = this.context.modules.npcChain.queries.getCurrentDifficulty(chainEventId);
						// With no starting health at all there is no percentage and no health
						// bonus.
						if (totalHealth > 0) {
							double healthPct = 100.0 * ((double) (totalHealth - lostHealth) / (double) totalHealth);
							haxe.lang.Runtime.setField(reward, "healthPct", 1117596645, (object) (healthPct));
							object healthBonusTable = this.context.defs._get(new haxe.root.Array(new object[]{"npcChains", "healthBonusPointsTables", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(stageData, "healthBonusPoints", 1775463142, true))}));
							if (healthBonusTable == null) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:738: characters 38-126)");
							}
							haxe.root.Array thresholdArray = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(healthBonusTable);
							haxe.lang.Function f = ((haxe.lang.Function) (new evtedor.modules.BattleModule_endNpcChainBattle_740__Fun()) );
							thresholdArray.sort(f);
							int healthBonusToCollect = 0;
							int healthReward = 0;
							int thresholdIndex = 0;
							while (thresholdIndex < thresholdArray.length) {
								string threshold = haxe.lang.Runtime.toString(thresholdArray.__get(thresholdIndex));
								thresholdIndex++;
								int current = (int) (haxe.lang.Runtime.toDouble(haxe.root.Std.parseInt(threshold)));
								// Walks every sorted threshold and keeps the last one the
								// percentage reaches; with an ascending order and thresholds 50
								// and 80, 85% earns the bonus for 80 and 60% earns the bonus for
								// 50.
								if (healthPct >= current) {
									healthBonusToCollect = haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(healthBonusTable, threshold));
									healthReward = current;
								}
							}
							// A bonus of 0 adds no points and leaves no healthBonus entry.
							if (healthBonusToCollect > 0) {
								this.context.modules.npcChain.addPoints(chainEventId, healthBonusToCollect, time);
								object bonusReward = haxe.lang.Runtime.getField(reward, "npcChainReward", 1900024559, true);
								if (bonusReward == null) {
									throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:756: characters 25-53)");
								}
								haxe.lang.Runtime.setField(bonusReward, "healthBonus", 2105145443, (object) (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1814860570, 1999508003}, new double[]{healthReward, healthBonusToCollect})));
							}
						}
						double resourceRewardMultiplier = 0.0;
						// A stage without resourceRewardMultiplier uses 1.0; otherwise the stage
						// value is used for the streak and score milestone rewards.
						if (haxe.lang.Runtime.getField(stageData, "resourceRewardMultiplier", 1768586430, true) != null) {
							object resourceRewardMultiplierReference = haxe.lang.Runtime.getField(stageData, "resourceRewardMultiplier", 1768586430, true);
							if (resourceRewardMultiplierReference != null) {
								resourceRewardMultiplier = haxe.lang.Runtime.toDouble(resourceRewardMultiplierReference);
							}
							else {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:759: characters 95-137)");
							}
						}
						else {
							resourceRewardMultiplier = 1.0;
						}
						// A win extends the streak only when it started no later than the expiry:
						// expiry 2000, start 1900 and count 2 give 3. Otherwise the streak
						// restarts at 1.
						int streakCount = (haxe.lang.Runtime.getField_f(chainState, "streakExpires", 686628566, true) >= haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true)) ? (int) (haxe.lang.Runtime.getField_f(chainState, "streakCount", 1836226417, true)) + 1 : 1;
						double streakExpirationTime = haxe.lang.Runtime.toDouble(this.context.defs._get(new haxe.root.Array(new object[]{"npcChains", "misc", "streakExpirationTime"})));
						object milestoneRewardIds = this.context.defs._get(new haxe.root.Array(new object[]{"npcChains", "rewardTables", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(stageData, "streakMilestones", 1831421217, true))}));
						if (milestoneRewardIds == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:763: characters 37-113)");
						}
						haxe.root.Array milestoneThresholdArray = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(milestoneRewardIds);
						haxe.lang.Function f1 = ((haxe.lang.Function) (new evtedor.modules.BattleModule_endNpcChainBattle_765__Fun()) );
						milestoneThresholdArray.sort(f1);
						// The streak counts as complete once it reaches the last threshold in
						// sorted order.
						bool streakCollected = streakCount >= (int) (haxe.lang.Runtime.toDouble(haxe.root.Std.parseInt(haxe.lang.Runtime.toString(milestoneThresholdArray.__get(milestoneThresholdArray.length - 1)))));
						this.context.storage._set(new haxe.root.Array(new object[]{"self", "npcChains", chainEventId, "streakCount"}), (object) (streakCount));
						// A complete streak sets the expiry to 0 so the next win starts again at
						// 1; otherwise the window is moved to this time plus the expiration time.
						this.context.storage._set(new haxe.root.Array(new object[]{"self", "npcChains", chainEventId, "streakExpires"}), streakCollected ? (object) (0.0) : (object) (time + streakExpirationTime));
						// A streak reward is given only when the table has an entry for exactly
						// this streak count.
						if (haxe.root.Reflect.hasField(milestoneRewardIds, haxe.root.Std.@string((object) streakCount))) {
							string streakRewardId = haxe.lang.Runtime.toString(haxe.root.Reflect.@field(milestoneRewardIds, haxe.root.Std.@string((object) streakCount)));
							this.context.modules.npcChain.addNpcChainReward(resourceRewardMultiplier, streakRewardId, chainEventId, false, time, "WinStreak", haxe.root.Std.@string((object) streakCount), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(chainState, "eventDefId", 1400716934, true)), (int) (haxe.lang.Runtime.getField_f(chainScores, "points", 1999508003, true)));
							object streakReward = haxe.lang.Runtime.getField(reward, "npcChainReward", 1900024559, true);
							if (streakReward == null) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:774: characters 21-49)");
							}
							haxe.lang.Runtime.setField(streakReward, "streakMilestoneRewardId", 883809884, (object) (streakRewardId));
						}
						// Read after addPoints, so it includes this battle's cell points and
						// health bonus.
						object scoresNowSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
						object scoresNowChains = (scoresNowSelf != null) ? haxe.lang.Runtime.getField(scoresNowSelf, "npcChainScores", 730950753, true) : null;
						object scoresNow = (scoresNowChains != null) ? haxe.root.Reflect.@field(scoresNowChains, chainEventId) : null;
						object scoresForNow = (scoresNow != null) ? (object) (haxe.lang.Runtime.getField_f(scoresNow, "points", 1999508003, true)) : null;
						int lastScores = 0;
						if (scoresForNow != null) {
							lastScores = haxe.lang.Runtime.toInt(scoresForNow);
						}
						else {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:778: characters 33-112)");
						}
						object pointRewardIds = this.context.defs._get(new haxe.root.Array(new object[]{"npcChains", "rewardTables", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(stageData, "pointMilestones", 1276944243, true))}));
						if (pointRewardIds == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:779: characters 51-126)");
						}
						haxe.root.Array pointThresholds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(pointRewardIds);
						haxe.lang.Function f2 = ((haxe.lang.Function) (new evtedor.modules.BattleModule_endNpcChainBattle_781__Fun()) );
						pointThresholds.sort(f2);
						string pointRewardId = null;
						string thresholdKey = null;
						int pointIndex = 0;
						while (pointIndex < pointThresholds.length) {
							string pointThreshold = haxe.lang.Runtime.toString(pointThresholds.__get(pointIndex));
							pointIndex++;
							int pointValue = (int) (haxe.lang.Runtime.toDouble(haxe.root.Std.parseInt(pointThreshold)));
							// Grants the first sorted threshold the score crossed in this battle
							// (before it, then at or past it). Only one is granted even if several
							// were crossed: with 90 → 130 and ascending thresholds 100 and 120,
							// only 100 pays.
							if (chainScore < pointValue && lastScores >= pointValue) {
								thresholdKey = pointThreshold;
								pointRewardId = haxe.lang.Runtime.toString(haxe.root.Reflect.@field(pointRewardIds, pointThreshold));
								break;
							}
						}
						if (pointRewardId != null) {
							this.context.modules.npcChain.addNpcChainReward(resourceRewardMultiplier, pointRewardId, chainEventId, false, time, "Milestone", thresholdKey, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(chainState, "eventDefId", 1400716934, true)), lastScores);
							object milestoneReward = haxe.lang.Runtime.getField(reward, "npcChainReward", 1900024559, true);
							if (milestoneReward == null) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:795: characters 21-49)");
							}
							haxe.lang.Runtime.setField(milestoneReward, "pointsMilestoneRewardId", 740898583, (object) (pointRewardId));
						}
						// Each won nightmare cell adds a nightmare chest, and its id is pushed
						// onto the reward's chests.
						if (this.context.modules.npcChain.queries.isNightmareCell(chainEventId, chainCellId)) {
							string nightmareChestId = this.context.modules.npcChain.addNightmareChestReward(chainEventId, time);
							haxe.root.Array chests = ((haxe.root.Array) (haxe.lang.Runtime.getField(reward, "chests", 974865042, true)) );
							if (chests == null) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:801: characters 21-41)");
							}
							chests.push(nightmareChestId);
						}
						this.context.modules.npcChain.completeCell(chainEventId, chainCellId);
						// When the last cell is done, the event tries to start its nightmare
						// stage.
						if (this.context.modules.npcChain.queries.allCellsCompleted(chainEventId)) {
							this.context.modules.npcChain.tryStartNightmare(chainEventId);
						}
						object saveDamage = haxe.lang.Runtime.getField(eventDef, "saveDamage", 1721637772, true);
						// With saveDamage on, a win clears this cell's saved progress so the next
						// fight starts fresh.
						if (saveDamage != null && haxe.lang.Runtime.toBool(saveDamage)) {
							this.context.modules.npcChain.resetNpcChainCellBattleProgress(chainEventId, chainCellId);
						}
					}
				}
				else {
					object lossSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object lossChains = (lossSelf != null) ? haxe.lang.Runtime.getField(lossSelf, "npcChains", 714946835, true) : null;
					if (((lossChains != null) ? haxe.root.Reflect.@field(lossChains, chainEventId) : null) != null) {
						// A loss resets the streak and its expiry for an event the player is in.
						this.context.storage._set(new haxe.root.Array(new object[]{"self", "npcChains", chainEventId, "streakCount"}), (object) (0));
						this.context.storage._set(new haxe.root.Array(new object[]{"self", "npcChains", chainEventId, "streakExpires"}), (object) (0));
						object saveDamage = haxe.lang.Runtime.getField(eventDef, "saveDamage", 1721637772, true);
						if (saveDamage != null && haxe.lang.Runtime.toBool(saveDamage)) {
							// With saveDamage on, the damage from this loss is saved as the cell's
							// progress, and startNpcChainBattle restores it on the next attempt.
							object damageData = this.getDamageData(damage, triggeredMines, defenderHeroHealth, remainingEnergy, castCounts);
							this.context.storage._set(new haxe.root.Array(new object[]{"self", "npcChains", chainEventId, "cellsProgress", chainCellId}), damageData);
						}
					}
				}
				return reward;
			}
		}
		/// <summary>
		/// Builds the saved-progress object that the start methods read back. It holds item health
		/// by item id, triggered mines at 0, defender hero health by hero key, the remaining
		/// energy, and cast counts nested as hero key to action index to count. Every key is
		/// written as a string, so the start methods parse the action indexes back with
		/// Std.parseInt.
		/// </summary>
		public virtual object getDamageData(haxe.ds.IntMap damage, haxe.root.Array triggeredMines, haxe.ds.StringMap defenderHeroHealth, int remainingEnergy, haxe.ds.StringMap castCounts) {
			unchecked {
				object delta = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				object mapItemsDelta = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				object damageIterator = new haxe.ds._IntMap.IntMapKeyIterator(damage);
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(damageIterator, "hasNext", 407283053, null))) {
					int itemId = haxe.lang.Runtime.toInt(haxe.lang.Runtime.callField(damageIterator, "next", 1224901875, null));
					haxe.root.Reflect.setField(mapItemsDelta, haxe.root.Std.@string((object) itemId), (object) (haxe.lang.Runtime.toInt(damage.@get(itemId))));
				}
				// Mines are written after the health entries, so a triggered mine is saved at 0
				// even if it also has a health entry.
				int mineIndex = 0;
				while (mineIndex < triggeredMines.length) {
					haxe.root.Reflect.setField(mapItemsDelta, haxe.root.Std.@string((object) (haxe.lang.Runtime.toInt(triggeredMines.__get(mineIndex++)))), (object) (0));
				}
				object heroesDelta = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				object heroIterator = new haxe.ds._StringMap.StringMapKeyIterator(defenderHeroHealth);
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(heroIterator, "hasNext", 407283053, null))) {
					string heroKey = haxe.lang.Runtime.toString(haxe.lang.Runtime.callField(heroIterator, "next", 1224901875, null));
					haxe.root.Reflect.setField(heroesDelta, heroKey, (object) (haxe.lang.Runtime.toInt(defenderHeroHealth.@get(heroKey))));
				}
				object castDelta = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				object castIterator = new haxe.ds._StringMap.StringMapKeyIterator(castCounts);
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(castIterator, "hasNext", 407283053, null))) {
					// Each hero gets its own inner object before its action counts are written
					// into it.
					string heroInitIdx = haxe.lang.Runtime.toString(haxe.lang.Runtime.callField(castIterator, "next", 1224901875, null));
					haxe.root.Reflect.setField(castDelta, heroInitIdx, new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
					object actionIterator = new haxe.ds._IntMap.IntMapKeyIterator((haxe.ds.IntMap) (castCounts.@get(heroInitIdx)));
					while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(actionIterator, "hasNext", 407283053, null))) {
						int actionIdx = haxe.lang.Runtime.toInt(haxe.lang.Runtime.callField(actionIterator, "next", 1224901875, null));
						haxe.root.Reflect.setField(haxe.root.Reflect.@field(castDelta, heroInitIdx), haxe.root.Std.@string((object) actionIdx), (object) (haxe.lang.Runtime.toInt(((haxe.ds.IntMap) (castCounts.@get(heroInitIdx))).@get(actionIdx))));
					}
				}
				haxe.lang.Runtime.setField(delta, "mapItemDamage", 7357342, mapItemsDelta);
				haxe.lang.Runtime.setField(delta, "heroDamage", 708670473, heroesDelta);
				haxe.lang.Runtime.setField(delta, "energy", 2067310792, (object) (remainingEnergy));
				haxe.lang.Runtime.setField(delta, "actionCastCount", 502415098, castDelta);
				return delta;
			}
		}
		/// <summary>
		/// Ends a first-day clan war district battle. A win takes the district's reward through
		/// calculateEndBattleReward, adds its resources locally under a ClanWarFirstPeriod reason,
		/// sends any consumables to the server in a command instead of adding them here, and marks
		/// the district won. A loss returns only a zero rating.
		/// </summary>
		public virtual object endClanWarFirstPeriodBattle(int districtId, bool victory) {
			unchecked {
				if (victory) {
					object rewardData = this.calculateEndBattleReward(this.context.modules.clanWarFirstPeriod.getCurrentDistrictReward(districtId));
					object innerResources = haxe.lang.Runtime.getField(rewardData, "resources", 967890917, true);
					if (innerResources != null) {
						this.context.modules.player.addResources(innerResources, evtedor.ResourceChangeReason.BattleVictory(false, evtedor.BattleVictoryType.ClanWarFirstPeriod));
					}
					haxe.root.Array consumables = ((haxe.root.Array) (haxe.lang.Runtime.getField(rewardData, "consumables", 1021241968, true)) );
					if (consumables != null) {
						this.context.modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("addClanWarFirstPeriodRewardConsumables", new haxe.root.Array(new object[]{consumables})));
					}
					this.context.modules.clanWarFirstPeriod.winBattle(districtId);
					return rewardData;
				}
				return new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{998913053}, new double[1]);
			}
		}
		/// <summary>
		/// Ends a revenge battle. A win grants the report's reward, the revenge rating and clan
		/// chest points, and clears the stored reward. In every case the current map is unlocked,
		/// and the report is closed with canRevenge false and successfullRevenge set to the
		/// outcome. When buildings data and a map owner exist, the defender also gets a report and
		/// the replay. The report is read through the battleReports module's storage.
		/// </summary>
		public virtual object endBattleReportBattle(double time, object battle, int duration, evtedor.battle.ProcessResult result, int battleReportId) {
			unchecked {
				object reportSelf = haxe.lang.Runtime.getField(this.context.modules.battleReports.storage.data, "self", 1280347020, true);
				object battleReports = (reportSelf != null) ? haxe.lang.Runtime.getField(reportSelf, "battleReports", 755030759, true) : null;
				object battleReport = (battleReports != null) ? haxe.root.Reflect.@field(battleReports, haxe.root.Std.@string((object) battleReportId)) : null;
				if (battleReport == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleReportsModule.hx:171: characters 16-58)");
				}
				object reward = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{998913053}, new double[1]);
				if (result.victory) {
					object battleReward = haxe.lang.Runtime.getField(battleReport, "battleReward", 2141130439, true);
					if (battleReward == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:873: characters 47-79)");
					}
					// Resources are scaled by the hero bonus and added under a Revenge reason;
					// consumables and reputation from the reward are not granted here.
					reward = this.calculateEndBattleReward(battleReward);
					object innerResources = haxe.lang.Runtime.getField(reward, "resources", 967890917, true);
					if (innerResources != null) {
						this.context.modules.player.addResources(innerResources, evtedor.ResourceChangeReason.BattleVictory(true, evtedor.BattleVictoryType.Revenge));
					}
					// A null cell id makes getRatingReward use the revenge rating table.
					haxe.lang.Runtime.setField_f(reward, "rating", 998913053, ((double) (this.getWinRating(null)) ));
					this.context.modules.battle.removeCurrentBattleReward();
					object clanSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					if (((clanSelf != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(clanSelf, "clanId", 84724049, true)) : null) != null) {
						evtedor.core.TransactionManager clanTransaction = this.context.modules.transaction;
						int pointsPerWin = haxe.lang.Runtime.toInt(this.context.defs._get(new haxe.root.Array(new object[]{"clanChest", "pointsPerWin", "revenge"})));
						clanTransaction.changes.push(evtedor.core.Change.ExecuteServerCommand("tryAddClanChestPoints", new haxe.root.Array(new object[]{time, pointsPerWin})));
					}
				}
				object map = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
				string mapId = (map != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(map, "id", 23515, true)) : null;
				if (mapId == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:884: characters 31-65)");
				}
				evtedor.core.TransactionManager transaction = this.context.modules.transaction;
				object userSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				string userId = (userSelf != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(userSelf, "userId", 1106197254, true)) : null;
				if (userId == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:885: characters 65-104)");
				}
				// The loaded map is released through unlockMap whatever the outcome.
				transaction.changes.push(evtedor.core.Change.CreateService("unlockMap", "user", userId, new haxe.lang.DynamicObject(new int[]{52439447}, new object[]{mapId}, new int[]{}, new double[]{})));
				if (result.buildingsHealthLeft != null) {
					object ownerMap = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
					string owner = (ownerMap != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(ownerMap, "owner", 947296307, true)) : null;
					if (owner != null) {
						object squadsSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
						object squads = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "squads", 1492251769, true) : null;
						if (squads == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:889: characters 30-69)");
						}
						// The defender's report uses the stored report's target type and sends it
						// to the aggressor's map, with no revenge allowed back.
						object reportForEnemy = this.createBattleReport("player", result, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleReport, "targetType", 658083499, true)), 0, string.Empty, time, false, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleReport, "aggressorMapId", 796387232, true)), squads, null);
						string replay = evtedor.modules.BattleModule.createReplay(battle, duration);
						evtedor.core.TransactionManager replayTransaction = this.context.modules.transaction;
						string aggressorMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleReport, "aggressorMapId", 796387232, true));
						object damage = this.getDamage(result);
						replayTransaction.changes.push(evtedor.core.Change.ExecuteServerCommand("storeReplayAndSendBattleResult", new haxe.root.Array(new object[]{owner, aggressorMapId, time, damage, !result.victory, reportForEnemy, replay, battleReportId, haxe.lang.Runtime.getField_f(battle, "startTime", 99632527, true)})));
					}
				}
				// Closes the report so startBattleReportBattle refuses a second revenge on it.
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "battleReports", haxe.root.Std.@string((object) battleReportId), "canRevenge"}), (object) (false));
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "battleReports", haxe.root.Std.@string((object) battleReportId), "successfullRevenge"}), (object) (result.victory));
				this.context.modules.commandEvents.events.push(evtedor.Event.BattleEnd(result, true, (int) (haxe.lang.Runtime.getField_f(battleReport, "aggressorLevel", 515560333, true))));
				return reward;
			}
		}
		/// <summary>
		/// Builds a battle report object for a server command. It needs the attacker's user id,
		/// rating and primary map, all of which throw when missing; the name falls back to an empty
		/// string. Squad entries are built in ascending squad id order, with each squad's state
		/// read from the given squads object by string id. Clan ids are added only when they are
		/// known.
		/// </summary>
		public virtual object createBattleReport(string reportType, evtedor.battle.ProcessResult result, string targetType, int targetLevel, string targetName, double time, bool canRevenge, string targetMapId, object squads, string targetClanId) {
			unchecked {
				object userSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				string userId = (userSelf != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(userSelf, "userId", 1106197254, true)) : null;
				if (userId == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:908: characters 22-61)");
				}
				int aggressorLevel = this.context.modules.player.getCurrentLevel();
				object ratingSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object ratingPlayer = (ratingSelf != null) ? haxe.lang.Runtime.getField(ratingSelf, "player", 934865761, true) : null;
				object ratingValue = (ratingPlayer != null) ? haxe.lang.Runtime.getField(ratingPlayer, "rating", 998913053, true) : null;
				int rating = 0;
				if (ratingValue != null) {
					rating = haxe.lang.Runtime.toInt(ratingValue);
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:910: characters 22-68)");
				}
				object nameSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object namePlayer = (nameSelf != null) ? haxe.lang.Runtime.getField(nameSelf, "player", 934865761, true) : null;
				string playerName = (namePlayer != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(namePlayer, "name", 1224700491, true)) : null;
				string aggressorName = (playerName != null) ? playerName : string.Empty;
				object mapSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				string primaryMap = (mapSelf != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mapSelf, "primaryMap", 1995130874, true)) : null;
				if (primaryMap == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:912: characters 30-73)");
				}
				haxe.root.Array squadIds = new haxe.root.Array(new object[]{});
				object squadIterator = new haxe.ds._IntMap.IntMapKeyIterator((haxe.ds.IntMap) (result.squads));
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(squadIterator, "hasNext", 407283053, null))) {
					squadIds.push((object) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.callField(squadIterator, "next", 1224901875, null))));
				}
				// Squads are sorted so the report lists them in the same order on every run.
				System.Array.Sort((System.Array) (squadIds.__a), 0, squadIds.length);
				haxe.root.Array squadReports = new haxe.root.Array(new object[]{});
				int squadIndex = 0;
				while (squadIndex < squadIds.length) {
					int squadId = haxe.lang.Runtime.toInt(squadIds.__get(squadIndex));
					squadIndex++;
					squadReports.push(this.createSquadReport(squadId, haxe.root.Reflect.@field(squads, haxe.root.Std.@string((object) squadId)), (evtedor.battle.SquadResult) (((haxe.ds.IntMap) (result.squads)).@get(squadId))));
				}
				// The report holds the target name, map and type, the attacker's name, primary map
				// and user id, victory, canRevenge, the report type, the squad entries and a false
				// flag, plus numbers: target level, attacker level, time and rating.
				object report = new haxe.lang.DynamicObject(new int[]{261226483, 326631558, 658083499, 785057890, 796387232, 944645571, 1178368890, 1292432058, 1492251769, 1716301316, 1839296050}, new object[]{targetName, targetMapId, targetType, aggressorName, primaryMap, result.victory, canRevenge, reportType, squadReports, false, userId}, new int[]{45804659, 515560333, 1291635725, 1543028212}, new double[]{targetLevel, aggressorLevel, time, rating});
				if (targetClanId != null) {
					haxe.lang.Runtime.setField(report, "targetClanId", 1100022658, (object) (targetClanId));
				}
				object clanSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				string clanId = (clanSelf != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(clanSelf, "clanId", 84724049, true)) : null;
				if (clanId != null) {
					haxe.lang.Runtime.setField(report, "aggressorClanId", 628839208, (object) (clanId));
				}
				return report;
			}
		}
		/// <summary>
		/// Builds one squad's report entry: icon id, unit def id, squad id, units lost and unit
		/// count. When the squad has a hero, a copy of the stored hero adds its def id, level,
		/// fusion counter and, if set, expertise level, ability slots, skill slots and rare skill.
		/// A dead hero also gets its death position.
		/// </summary>
		public virtual object createSquadReport(int squadId, object squadState, evtedor.battle.SquadResult squadResult) {
			unchecked {
				object units = haxe.lang.Runtime.getField(squadState, "units", 652700015, true);
				// Squad state without units throws, so every squad in the result must have a units
				// entry in the given squads.
				if (units == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:945: characters 26-49)");
				}
				evtedor.battle.SquadLosses losses = squadResult.losses;
				string unitDefId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(units, "defId", 1461859584, true));
				int unitCount = (int) (haxe.lang.Runtime.getField_f(units, "count", 1248019663, true));
				object squadReport = new haxe.lang.DynamicObject(new int[]{271456832, 1888449323, 2059653429}, new object[]{squadResult.replayIconId, unitDefId, squadId}, new int[]{217403006, 1022632885}, new double[]{losses.units, unitCount});
				object heroId = haxe.lang.Runtime.getField(squadState, "heroId", 138734197, true);
				if (heroId != null) {
					object heroesSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object heroes = (heroesSelf != null) ? haxe.lang.Runtime.getField(heroesSelf, "heroes", 138740456, true) : null;
					object storedHero = (heroes != null) ? haxe.root.Reflect.@field(heroes, haxe.root.Std.@string((object) (haxe.lang.Runtime.toInt(heroId)))) : null;
					// A hero id that the squad names but storage lacks throws.
					if (storedHero == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:957: characters 35-82)");
					}
					object hero = evtedor.core.CopyObject.copyObjectDynamic(storedHero);
					string heroDefId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "defId", 1461859584, true));
					int heroLevel = (int) (haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true));
					int fusionCounter = (int) (haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true));
					object heroReport = new haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{heroDefId}, new int[]{245947224, 1919096196}, new double[]{fusionCounter, heroLevel});
					object expertiseLevel = haxe.lang.Runtime.getField(hero, "expertiseLevel", 1578832691, true);
					if (expertiseLevel != null) {
						haxe.lang.Runtime.setField(heroReport, "expertiseLevel", 1578832691, (object) (haxe.lang.Runtime.toInt(expertiseLevel)));
					}
					object abilitySlots = haxe.lang.Runtime.getField(hero, "abilitySlots", 1537484459, true);
					if (abilitySlots != null) {
						haxe.lang.Runtime.setField(heroReport, "abilitySlots", 1537484459, abilitySlots);
					}
					haxe.root.Array skillSlots = (haxe.root.Array) (haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true));
					if (skillSlots != null) {
						haxe.lang.Runtime.setField(heroReport, "skillSlots", 1302228324, (object) (skillSlots));
					}
					string rareSkillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "rareSkillId", 1075329738, true));
					if (rareSkillId != null) {
						haxe.lang.Runtime.setField(heroReport, "rareSkillId", 1075329738, (object) (rareSkillId));
					}
					// The dead entry carries the x and y position of the hero's loss from the
					// battle.
					if (losses.hero != null) {
						haxe.lang.Runtime.setField(heroReport, "dead", 1114001060, (object) (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{losses.hero.x, losses.hero.y})));
					}
					haxe.lang.Runtime.setField(squadReport, "hero", 1158363130, heroReport);
				}
				return squadReport;
			}
		}
		/// <summary>
		/// Picks the rating table for a win. A null cell means revenge. A story cell never taken
		/// before uses the story table. A mine that held a player map uses the mine table. Any
		/// other cell with a player map uses pvp, and everything else uses npc.
		/// </summary>
		public virtual object getRatingReward(string cellId) {
			unchecked {
				object ratingRewards = this.context.defs._get(new haxe.root.Array(new object[]{"captureRewards", "ratingRewards"}));
				if (cellId == null) {
					return haxe.lang.Runtime.getField(ratingRewards, "revenge", 452535722, true);
				}
				object cellSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object globalMap = (cellSelf != null) ? haxe.lang.Runtime.getField(cellSelf, "globalMap", 1487753465, true) : null;
				object openCells = (globalMap != null) ? haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true) : null;
				object cellState = (openCells != null) ? haxe.root.Reflect.@field(openCells, cellId) : null;
				if (cellState == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:987: characters 27-87)");
				}
				string cellType = haxe.lang.Runtime.toString(this.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId, "type"})));
				if (cellType == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:988: characters 24-77)");
				}
				// The story table is used only for the first capture; a story cell with a
				// takeoverTime falls through to the player or NPC tables.
				if (cellType == "story" && haxe.lang.Runtime.getField(cellState, "takeoverTime", 1823906504, true) == null) {
					return haxe.lang.Runtime.getField(ratingRewards, "story", 68555765, true);
				}
				bool isPlayerCell = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true)) != null;
				if (isPlayerCell && cellType == "mine") {
					return haxe.lang.Runtime.getField(ratingRewards, "mine", 1214008979, true);
				}
				if (isPlayerCell) {
					return haxe.lang.Runtime.getField(ratingRewards, "pvp", 5596074, true);
				}
				return haxe.lang.Runtime.getField(ratingRewards, "npc", 5495265, true);
			}
		}
		/// <summary>
		/// Copies the chosen table and reads the entry for the player's current level, as a string
		/// key, through Iterators.getFilledIterator.
		/// </summary>
		public virtual int getWinRating(string cellId) {
			unchecked {
				return haxe.lang.Runtime.toInt(haxe.root.Iterators.getFilledIterator(evtedor.core.CopyObject.copyObjectDynamic(this.getRatingReward(cellId))).getValue(haxe.root.Std.@string((object) (this.context.modules.player.getCurrentLevel()))));
			}
		}
		/// <summary>
		/// Zeroes every resource whose limit is 0 or below and leaves the rest as they are. The
		/// object passed in is changed in place and then returned.
		/// </summary>
		public virtual object calculateRewardResourceWithResourceLimits(object initialRes) {
			unchecked {
				int resourceIndex = 0;
				haxe.root.Array resourceKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(initialRes);
				while (resourceIndex < resourceKeys.length) {
					string resource = haxe.lang.Runtime.toString(resourceKeys.__get(resourceIndex));
					resourceIndex++;
					if (this.context.modules.player.getResourceLimit(resource) <= 0) {
						haxe.root.Reflect.setField(initialRes, resource, (object) (0));
					}
				}
				return initialRes;
			}
		}
		/// <summary>
		/// Turns a stored battle reward into the reward granted at the end. It starts with an empty
		/// chestResults array and a zero rating. Resources are scaled by the heroes' bonus and
		/// reputation is copied. Each consumable is rolled on its own: it drops when random() times
		/// 100 is at most its chance, so a roll of 0.25 gives 25 and wins at chance 30 but not at
		/// chance 20. A reward without consumables gets no consumables field.
		/// </summary>
		public virtual object calculateEndBattleReward(object battleReward) {
			unchecked {
				object reward = new haxe.lang.DynamicObject(new int[]{180003893}, new object[]{new haxe.root.Array(new object[]{})}, new int[]{998913053}, new double[1]);
				object resources = haxe.lang.Runtime.getField(battleReward, "resources", 967890917, true);
				if (resources != null) {
					haxe.lang.Runtime.setField(reward, "resources", 967890917, this.calculateRewardResourceWithBonus(resources));
				}
				object reputation = haxe.lang.Runtime.getField(battleReward, "reputation", 1779036217, true);
				if (reputation != null) {
					haxe.lang.Runtime.setField(reward, "reputation", 1779036217, evtedor.core.CopyObject.copyObjectDynamic(reputation));
				}
				haxe.root.Array consumables = (haxe.root.Array) (haxe.lang.Runtime.getField(battleReward, "consumables", 1021241968, true));
				if (consumables != null) {
					haxe.root.Array wonConsumables = new haxe.root.Array();
					int consumableIndex = 0;
					while (consumableIndex < consumables.length) {
						object consumable = consumables.__get(consumableIndex);
						consumableIndex++;
						if (this.context.modules.random.random() * 100.0 <= (int) (haxe.lang.Runtime.getField_f(consumable, "random", 932127235, true))) {
							string consumableId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(consumable, "id", 23515, true));
							int count = (int) (haxe.lang.Runtime.getField_f(consumable, "count", 1248019663, true));
							wonConsumables.push(new haxe.lang.DynamicObject(new int[]{23515}, new object[]{consumableId}, new int[]{1248019663}, new double[]{count}));
						}
					}
					haxe.lang.Runtime.setField(reward, "consumables", 1021241968, (object) (wonConsumables));
				}
				return reward;
			}
		}
		/// <summary>
		/// Gives the best rewardIncrease value among a skill's effects. For each such effect, the
		/// level read from levelSource indexes its multiplier array, clamped to the last entry:
		/// with [0.1, 0.2, 0.3], level 1 gives 0.2 and level 5 gives 0.3. The largest value wins,
		/// and a skill with no such effect gives 0. Missing effects for the skill throw.
		/// </summary>
		private double getRewardIncreaseMultiplier(string skillId, object levelSource, string levelField, int levelHash, string multipliersField, int multipliersHash) {
			unchecked {
				double best = 0.0;
				int effectIndex = 0;
				haxe.root.Array effects = (haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{"heroSkills", skillId, "effects"})));
				if (effects == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1053: characters 36-88)");
				}
				while (effectIndex < effects.length) {
					object effect = effects.__get(effectIndex);
					effectIndex++;
					// Only effects whose first field is rewardIncrease count; all other effect
					// kinds are ignored.
					if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(effect).__get(0)) == "rewardIncrease") {
						object rewardIncrease = haxe.lang.Runtime.getField(effect, "rewardIncrease", 1266981457, true);
						int level = (int) (haxe.lang.Runtime.getField_f(levelSource, levelField, levelHash, true));
						haxe.root.Array multipliers = (haxe.root.Array) (haxe.lang.Runtime.getField(rewardIncrease, multipliersField, multipliersHash, true));
						double value = (level >= multipliers.length) ? haxe.lang.Runtime.toDouble(multipliers.__get(multipliers.length - 1)) : haxe.lang.Runtime.toDouble(multipliers.__get(level));
						if (value > best) {
							best = value;
						}
					}
				}
				return best;
			}
		}
		/// <summary>
		/// Works out each living hero's reward multiplier from the squads. For a hero with no death
		/// end time, it adds the rare skill's value by fusion counter, the main skill's value from
		/// the hero def and each skill slot's value by slot level. Only heroes with a total above
		/// zero are listed, keyed by hero id. Squads without a hero are skipped.
		/// </summary>
		public virtual object getHeroesMultipliers() {
			unchecked {
				object multipliers = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				object squadsSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object squads = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "squads", 1492251769, true) : null;
				if (squads == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1041: characters 22-61)");
				}
				object heroesSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object heroes = (heroesSelf != null) ? haxe.lang.Runtime.getField(heroesSelf, "heroes", 138740456, true) : null;
				if (heroes == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1042: characters 26-65)");
				}
				int squadIndex = 0;
				haxe.root.Array squadKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
				while (squadIndex < squadKeys.length) {
					object heroIdValue = haxe.lang.Runtime.getField(haxe.root.Reflect.@field(squads, haxe.lang.Runtime.toString(squadKeys.__get(squadIndex++))), "heroId", 138734197, true);
					if (heroIdValue == null) {
						continue;
					}
					int heroId = haxe.lang.Runtime.toInt(heroIdValue);
					object hero = haxe.root.Reflect.@field(heroes, haxe.root.Std.@string((object) heroId));
					// A hero with a death end time is treated as dead and adds no bonus.
					if (haxe.lang.Runtime.getField(hero, "deathEndTime", 823340212, true) != null) {
						continue;
					}
					double multiplier = 0.0;
					string rareSkillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "rareSkillId", 1075329738, true));
					multiplier = (rareSkillId != null) ? this.getRewardIncreaseMultiplier(rareSkillId, hero, "fusionCounter", 245947224, "fuseMultiplier", 1251020418) : 0.0;
					string mainSkillId = haxe.lang.Runtime.toString(this.context.defs._get(new haxe.root.Array(new object[]{"heroes", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), "skillId"})));
					if (mainSkillId == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1069: characters 52-103)");
					}
					multiplier += this.getRewardIncreaseMultiplier(mainSkillId, hero, "fusionCounter", 245947224, "fuseMultiplier", 1251020418);
					haxe.root.Array skillSlots = (haxe.root.Array) (haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true));
					if (skillSlots != null) {
						int slotIndex = 0;
						while (slotIndex < skillSlots.length) {
							object slot = skillSlots.__get(slotIndex);
							slotIndex++;
							// Slots use their own level and the slotLevelMultipliers array, while
							// the rare and main skills use the hero's fusion counter and
							// fuseMultiplier.
							multiplier += this.getRewardIncreaseMultiplier(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slot, "skillId", 857480140, true)), slot, "level", 1919096196, "slotLevelMultipliers", 815327436);
						}
					}
					if (multiplier > 0.0) {
						haxe.root.Reflect.setField(multipliers, haxe.root.Std.@string((object) heroId), (object) (multiplier));
					}
				}
				return multipliers;
			}
		}
		/// <summary>
		/// Adds up all hero multipliers and scales the resources by one plus that sum: bonuses of
		/// 0.1 and 0.25 scale by 1.35, so 100 becomes 135 before any rounding in ResourceTools.
		/// With no qualifying heroes the factor is 1.
		/// </summary>
		public virtual object calculateRewardResourceWithBonus(object initialRes) {
			unchecked {
				double bonus = 0.0;
				object multipliers = this.getHeroesMultipliers();
				int heroIndex = 0;
				haxe.root.Array heroKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(multipliers);
				while (heroIndex < heroKeys.length) {
					bonus += haxe.lang.Runtime.toDouble(haxe.root.Reflect.@field(multipliers, haxe.lang.Runtime.toString(heroKeys.__get(heroIndex++))));
				}
				return ResourceTools.mul(initialRes, 1.0 + bonus);
			}
		}
		/// <summary>
		/// Adds the persistent battle reward bonus of the player's tournament league, using league
		/// 0 when the player has no tournament data. A league without a bonus adds an empty object.
		/// </summary>
		public virtual object applyLeagueResourceRewardBonus(object resources) {
			unchecked {
				object tournamentSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object tournament = (tournamentSelf != null) ? haxe.lang.Runtime.getField(tournamentSelf, "tournament", 1585520105, true) : null;
				object league = (tournament != null) ? (object) (haxe.lang.Runtime.getField_f(tournament, "league", 376426415, true)) : null;
				haxe.root.Array leagues = (haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{"tournament", "leagues"})));
				object battleRewardBonus = haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(leagues.__get((league != null) ? haxe.lang.Runtime.toInt(league) : 0), "rewards", 733865508, true), "persistent", 2146788951, true), "battleRewardBonus", 1513608792, true);
				return ResourceTools.@add(resources, (battleRewardBonus != null) ? battleRewardBonus : new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
			}
		}
		/// <summary>
		/// Applies battle losses to self.squads in ascending squad id order. Each squad from the
		/// result must exist in storage or the call throws. Each one is copied, has hero death and
		/// unit losses applied, and is written back whole.
		/// </summary>
		public virtual void applyLosses(double time, haxe.ds.IntMap battleSquadResults) {
			unchecked {
				int squadIndex = 0;
				haxe.root.Array squadIds = new haxe.root.Array(new object[]{});
				object squadIterator = new haxe.ds._IntMap.IntMapKeyIterator(battleSquadResults);
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(squadIterator, "hasNext", 407283053, null))) {
					squadIds.push((object) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.callField(squadIterator, "next", 1224901875, null))));
				}
				System.Array.Sort((System.Array) (squadIds.__a), 0, squadIds.length);
				while (squadIndex < squadIds.length) {
					int squadId = haxe.lang.Runtime.toInt(squadIds.__get(squadIndex));
					squadIndex++;
					evtedor.battle.SquadLosses losses = ((evtedor.battle.SquadResult) (battleSquadResults.@get(squadId))).losses;
					object squadsSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object squads = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "squads", 1492251769, true) : null;
					object storedSquad = (squads != null) ? haxe.root.Reflect.@field(squads, haxe.root.Std.@string((object) squadId)) : null;
					if (storedSquad == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1106: characters 36-84)");
					}
					object squad = evtedor.core.CopyObject.copyObjectDynamic(storedSquad);
					this.applySquadLoss(squad, losses.hero != null, losses.units, time);
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "squads", haxe.root.Std.@string((object) squadId)}), squad);
				}
			}
		}
		/// <summary>
		/// Applies losses to the squads stored on an NPC chain event; an event the player does not
		/// have is a silent no-op. Squads that entered the battle first get their saved hero and
		/// unit health, then the same hero death and unit loss as applyLosses. Each squad is
		/// copied, changed and written back in ascending id order.
		/// </summary>
		public virtual void applyChainLosses(double time, haxe.ds.IntMap battleSquadResults, string chainEventId) {
			unchecked {
				if (!this.context.modules.npcChain.queries.hasEvent(chainEventId)) {
					return;
				}
				int squadIndex = 0;
				haxe.root.Array squadIds = new haxe.root.Array(new object[]{});
				object squadIterator = new haxe.ds._IntMap.IntMapKeyIterator(battleSquadResults);
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(squadIterator, "hasNext", 407283053, null))) {
					squadIds.push((object) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.callField(squadIterator, "next", 1224901875, null))));
				}
				System.Array.Sort((System.Array) (squadIds.__a), 0, squadIds.length);
				while (squadIndex < squadIds.length) {
					int squadId = haxe.lang.Runtime.toInt(squadIds.__get(squadIndex));
					squadIndex++;
					evtedor.battle.SquadResult squadResult = (evtedor.battle.SquadResult) (battleSquadResults.@get(squadId));
					evtedor.battle.SquadLosses losses = squadResult.losses;
					object chainSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object npcChains = (chainSelf != null) ? haxe.lang.Runtime.getField(chainSelf, "npcChains", 714946835, true) : null;
					object chain = (npcChains != null) ? haxe.root.Reflect.@field(npcChains, chainEventId) : null;
					object chainSquads = (chain != null) ? haxe.lang.Runtime.getField(chain, "squads", 1492251769, true) : null;
					object storedSquad = (chainSquads != null) ? haxe.root.Reflect.@field(chainSquads, haxe.root.Std.@string((object) squadId)) : null;
					if (storedSquad == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1118: characters 36-108)");
					}
					object squad = evtedor.core.CopyObject.copyObjectDynamic(storedSquad);
					// Only deployed squads carry their remaining health forward; squads that
					// stayed out keep what they had.
					if (squadResult.deployed) {
						this.applySquadSavedHealth(squad, squadResult.savedHeroHealth, squadResult.savedUnitHealthes);
					}
					this.applySquadLoss(squad, losses.hero != null, losses.units, time);
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "npcChains", chainEventId, "squads", haxe.root.Std.@string((object) squadId)}), squad);
				}
			}
		}
		/// <summary>
		/// Stores remaining health on the squad copy. A hero health of -1 or below removes
		/// savedHeroHealth. Unit health keeps only positive values, so [30, 0, 12] becomes [30, 12]
		/// and the dead unit drops out.
		/// </summary>
		public virtual void applySquadSavedHealth(object squad, int savedHeroHealth, haxe.root.Array savedUnitHealthes) {
			unchecked {
				if (savedHeroHealth > -1) {
					haxe.lang.Runtime.setField(squad, "savedHeroHealth", 518482333, (object) (savedHeroHealth));
				}
				else {
					haxe.root.Reflect.deleteField(squad, "savedHeroHealth");
				}
				object units = haxe.lang.Runtime.getField(squad, "units", 652700015, true);
				if (units == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1137: characters 9-27)");
				}
				haxe.root.Array aliveHealthes = new haxe.root.Array(new object[]{});
				int unitIndex = 0;
				while (unitIndex < savedUnitHealthes.length) {
					int health = haxe.lang.Runtime.toInt(savedUnitHealthes.__get(unitIndex));
					unitIndex++;
					if (health > 0) {
						aliveHealthes.push((object) (health));
					}
				}
				haxe.lang.Runtime.setField(units, "savedHealthes", 742213041, (object) (aliveHealthes));
			}
		}
		/// <summary>
		/// Applies one squad's losses: a lost hero is marked dead at this time (the squad must name
		/// one), and the unit count drops by the losses, never below 0, so 5 units losing 8 leaves
		/// 0. A loss of 0 units leaves the count untouched.
		/// </summary>
		public virtual void applySquadLoss(object squad, bool hero, int units, double time) {
			unchecked {
				if (hero) {
					evtedor.modules.heroes.HeroesModule heroesModule = this.context.modules.heroes;
					object heroIdValue = haxe.lang.Runtime.getField(squad, "heroId", 138734197, true);
					int heroId = 0;
					if (heroIdValue != null) {
						heroId = haxe.lang.Runtime.toInt(heroIdValue);
					}
					else {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1142: characters 55-74)");
					}
					heroesModule.markHeroDead(time, heroId);
				}
				if (units > 0) {
					object squadUnits = haxe.lang.Runtime.getField(squad, "units", 652700015, true);
					if (squadUnits == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1145: characters 30-48)");
					}
					int remaining = (int) (haxe.lang.Runtime.getField_f(squadUnits, "count", 1248019663, true)) - units;
					if (remaining < 0) {
						remaining = 0;
					}
					object targetUnits = haxe.lang.Runtime.getField(squad, "units", 652700015, true);
					if (targetUnits == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1148: characters 13-31)");
					}
					haxe.lang.Runtime.setField_f(targetUnits, "count", 1248019663, (double) (remaining));
				}
			}
		}
		/// <summary>
		/// Queues a captureMine service call for this user with the captured map id, the player's
		/// name (empty if missing), experience (0 if missing) and rating, which must exist.
		/// </summary>
		public virtual void sendCaptureMine(string curMapId) {
			unchecked {
				object userSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				string userId = (userSelf != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(userSelf, "userId", 1106197254, true)) : null;
				if (userId == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1153: characters 22-61)");
				}
				evtedor.core.TransactionManager transaction = this.context.modules.transaction;
				object nameSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object namePlayer = (nameSelf != null) ? haxe.lang.Runtime.getField(nameSelf, "player", 934865761, true) : null;
				string playerName = (namePlayer != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(namePlayer, "name", 1224700491, true)) : null;
				object ratingSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object ratingPlayer = (ratingSelf != null) ? haxe.lang.Runtime.getField(ratingSelf, "player", 934865761, true) : null;
				object ratingValue = (ratingPlayer != null) ? haxe.lang.Runtime.getField(ratingPlayer, "rating", 998913053, true) : null;
				int rating = 0;
				if (ratingValue != null) {
					rating = haxe.lang.Runtime.toInt(ratingValue);
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1157: characters 21-67)");
				}
				object expSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object expPlayer = (expSelf != null) ? haxe.lang.Runtime.getField(expSelf, "player", 934865761, true) : null;
				object exp = (expPlayer != null) ? haxe.lang.Runtime.getField(expPlayer, "exp", 5049501, true) : null;
				transaction.changes.push(evtedor.core.Change.CreateService("captureMine", "user", userId, new haxe.lang.DynamicObject(new int[]{52439447, 1224700491}, new object[]{curMapId, (playerName != null) ? playerName : string.Empty}, new int[]{5049501, 998913053}, new double[]{(exp != null) ? haxe.lang.Runtime.toInt(exp) : 0, rating})));
			}
		}
		/// <summary>
		/// Moves every resource by the same random share within the spread: the added factor is
		/// 2·spread·r − spread, so spread 0.2 with r 0.75 adds 10% and with r 0 takes away 20%.
		/// </summary>
		public virtual object randomSpreadReward(object reward, double spread) {
			unchecked {
				return ResourceTools.@add(reward, ResourceTools.mul(reward, 2.0 * spread * this.context.modules.random.random() - spread));
			}
		}
		/// <summary>
		/// Reads a reward table's row for the level, clamped to the last row, and draws each
		/// resource on its own. The amount, as an int, is multiplied by 1 + 2·spread·r − spread,
		/// floored at 0 and truncated. Amount 100 with spread 0.1 and r 0.5 gives exactly 100, and
		/// with r 0 gives 90.
		/// </summary>
		public virtual object getRewardResourcesFromTable(object table, int level) {
			unchecked {
				haxe.root.Array levels = (haxe.root.Array) (haxe.lang.Runtime.getField(table, "levels", 609205871, true));
				object resources = haxe.lang.Runtime.getField(levels.__get((level < levels.length) ? level : levels.length - 1), "resources", 967890917, true);
				if (resources == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1225: characters 22-69)");
				}
				haxe.root.Array resourceKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
				object result = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				int resourceIndex = 0;
				while (resourceIndex < resourceKeys.length) {
					string resource = haxe.lang.Runtime.toString(resourceKeys.__get(resourceIndex));
					resourceIndex++;
					double spreadFactor = 1.0 + 2.0 * haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(resources, resource), "randomSpread", 461126870, true) * this.context.modules.random.random() - haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(resources, resource), "randomSpread", 461126870, true);
					haxe.root.Reflect.setField(result, resource, (object) ((int) (System.Math.Max((int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(resources, resource), "amount", 1426264536, true)) * spreadFactor, 0.0))));
				}
				return result;
			}
		}
		/// <summary>
		/// Returns a copy of the reputation in the table row for the level, clamped to the last
		/// row, so the caller can change it freely.
		/// </summary>
		public virtual object getRewardReputationFromTable(object table, int level) {
			unchecked {
				haxe.root.Array levels = (haxe.root.Array) (haxe.lang.Runtime.getField(table, "levels", 609205871, true));
				object reputation = haxe.lang.Runtime.getField(levels.__get((level < levels.length) ? level : levels.length - 1), "reputation", 1779036217, true);
				if (reputation == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1236: characters 27-75)");
				}
				return evtedor.core.CopyObject.copyObjectDynamic(reputation);
			}
		}
		/// <summary>
		/// Adds a temporary buff cell's reward consumable, scaled by the heroes used, to the
		/// reward. The factor starts at 1. Each squad hero matching the cell's bonus hero adds
		/// consumablesBonusHeroPercent, and each hero's skill effects may change it further. The
		/// count is base times factor, truncated: 10 with one bonus hero at +0.5 gives 15. The
		/// consumable is appended to a copy of the reward's list.
		/// </summary>
		public virtual void modifyTemporaryBuffEndBattleReward(object reward, object cell, object squadIds) {
			unchecked {
				object settings = this.context.defs._get(new haxe.root.Array(new object[]{"temporaryBuffCellSettings"}));
				object squadsSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object squads = (squadsSelf != null) ? haxe.lang.Runtime.getField(squadsSelf, "squads", 1492251769, true) : null;
				if (squads == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1241: characters 22-61)");
				}
				object heroesSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object heroes = (heroesSelf != null) ? haxe.lang.Runtime.getField(heroesSelf, "heroes", 138740456, true) : null;
				if (heroes == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1242: characters 22-61)");
				}
				// A one-element array, so the skill-effect closures can change the shared factor.
				double[] bonusMultiplier = new double[]{1.0};
				object squadIterator = squadIds;
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(squadIterator, "hasNext", 407283053, null))) {
					object heroId = haxe.lang.Runtime.getField(haxe.root.Reflect.@field(squads, haxe.root.Std.@string((object) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.callField(squadIterator, "next", 1224901875, null))))), "heroId", 138734197, true);
					if (heroId != null) {
						object hero = haxe.root.Reflect.@field(heroes, haxe.root.Std.@string((object) (haxe.lang.Runtime.toInt(heroId))));
						if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)) == haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cell, "bonusHero", 440206905, true))) {
							bonusMultiplier[0] += haxe.lang.Runtime.getField_f(settings, "consumablesBonusHeroPercent", 602971164, true);
						}
						this.context.modules.heroSkills.iterSkillEffects(hero, new BattleModule_modifyTemporaryBuffEndBattleReward_1253__Fun(bonusMultiplier, hero), new BattleModule_modifyTemporaryBuffEndBattleReward_1257__Fun(bonusMultiplier));
					}
				}
				int count = (int) ((int) (haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(cell, "rewardConsumable", 1546421490, true), "count", 1248019663, true)) * bonusMultiplier[0]);
				haxe.root.Array rewardConsumables = (haxe.root.Array) (haxe.lang.Runtime.getField(reward, "consumables", 1021241968, true));
				haxe.root.Array consumables = (rewardConsumables != null) ? (haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(rewardConsumables)) : new haxe.root.Array(new object[]{});
				string consumableId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(cell, "rewardConsumable", 1546421490, true), "id", 23515, true));
				consumables.push(new haxe.lang.DynamicObject(new int[]{23515}, new object[]{consumableId}, new int[]{1248019663}, new double[]{count}));
				haxe.lang.Runtime.setField(reward, "consumables", 1021241968, (object) (consumables));
			}
		}
		/// <summary>
		/// Sets a battle reward's consumables from the reward pack named in the table row for the
		/// level, clamped to the last row. One pack entry is picked by weighted random and its
		/// consumables are copied in. A row without a pack, or a pick without a reward, leaves
		/// battleReward unchanged.
		/// </summary>
		public virtual void trySetConsumablesRewardFromTable(double time, object table, int rewardLevel, object battleReward) {
			unchecked {
				haxe.root.Array levels = (haxe.root.Array) (haxe.lang.Runtime.getField(table, "levels", 609205871, true));
				string rewardPack = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(levels.__get((rewardLevel < levels.length) ? rewardLevel : levels.length - 1), "rewardPack", 275317224, true));
				if (rewardPack != null) {
					haxe.root.Array rewards = this.rewardPacks.getRewards(rewardPack, time);
					RandomModule random = this.context.modules.random;
					haxe.lang.Function weightFunc = new BattleModule_trySetConsumablesRewardFromTable_1275__Fun();
					object chosenReward = haxe.lang.Runtime.getField(random.weightedRandom(rewards, weightFunc), "reward", 186260335, true);
					if (chosenReward != null) {
						haxe.lang.Runtime.setField(battleReward, "consumables", 1021241968, (object) ((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic((haxe.root.Array) (haxe.lang.Runtime.getField(chosenReward, "consumables", 1021241968, true))))));
					}
				}
			}
		}
		/// <summary>
		/// Computes and stores the reward at stake for a cell. A zone held by a player counts as
		/// playerBase. The cell level defaults to 0, and a null setResources means true. The result
		/// is written to the cell only when it has resources or consumables.
		/// </summary>
		public virtual void setCellBattleReward(double time, string cellId, object setResources) {
			unchecked {
				object cellSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object globalMap = (cellSelf != null) ? haxe.lang.Runtime.getField(cellSelf, "globalMap", 1487753465, true) : null;
				object openCells = (globalMap != null) ? haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true) : null;
				object cellState = (openCells != null) ? haxe.root.Reflect.@field(openCells, cellId) : null;
				if (cellState == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1315: characters 20-80)");
				}
				object cellDef = this.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
				if (cellDef == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1316: characters 23-71)");
				}
				string target = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true));
				if (target == "zone" && haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true)) != null) {
					target = "playerBase";
				}
				object level = haxe.lang.Runtime.getField(cellState, "level", 1919096196, true);
				object battleReward = this.createCellBattleReward(time, target, (level != null) ? haxe.lang.Runtime.toInt(level) : 0, cellId, (setResources == null) ? true : haxe.lang.Runtime.toBool(setResources));
				if (haxe.lang.Runtime.getField(battleReward, "resources", 967890917, true) != null || (haxe.root.Array) (haxe.lang.Runtime.getField(battleReward, "consumables", 1021241968, true)) != null) {
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "battleReward"}), battleReward);
				}
			}
		}
		/// <summary>
		/// Sets the revenge reward for a report once: a report that already has a battleReward
		/// throws. The resources come from the player base table at the aggressor's level.
		/// </summary>
		public virtual void setBattleReportBattleReward(int battleReportId) {
			unchecked {
				object reportSelf = haxe.lang.Runtime.getField(this.context.modules.battleReports.storage.data, "self", 1280347020, true);
				object battleReports = (reportSelf != null) ? haxe.lang.Runtime.getField(reportSelf, "battleReports", 755030759, true) : null;
				object battleReport = (battleReports != null) ? haxe.root.Reflect.@field(battleReports, haxe.root.Std.@string((object) battleReportId)) : null;
				if (battleReport == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleReportsModule.hx:171: characters 16-58)");
				}
				if (haxe.lang.Runtime.getField(battleReport, "battleReward", 2141130439, true) != null) {
					throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Награда за месть ", haxe.lang.Runtime.toString((object) battleReportId)), " уже установлена"));
				}
				object resources = this.context.modules.battle.createResourcesRewardPlayer((int) (haxe.lang.Runtime.getField_f(battleReport, "aggressorLevel", 515560333, true)));
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "battleReports", haxe.root.Std.@string((object) battleReportId), "battleReward", "resources"}), resources);
			}
		}
		/// <summary>
		/// Builds a cell's reward at stake and keeps any parts already set. Resources are
		/// recomputed when setResources is true and the existing resources are missing or empty.
		/// Reputation and consumables are computed only when missing. For example, an existing
		/// reward with only reputation gets new resources and consumables and keeps its reputation.
		/// temporaryBuff cells never get table consumables. The table depends on the target type.
		/// </summary>
		public virtual object createCellBattleReward(double time, string target, int targetLevel, string cellId, bool setResources) {
			unchecked {
				object reward = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				haxe.Log.trace.__hx_invoke2_o(0.0, haxe.lang.Runtime.concat("createCellBattleReward BattleRewardAtStake ", cellId), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"createCellBattleReward", "rambo.modules.BattleModule", "BattleModule.hx"}, new int[]{1981972957}, new double[]{1339.0}));
				bool needResources = setResources;
				bool needReputation = true;
				bool needConsumables = true;
				object cellSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object globalMap = (cellSelf != null) ? haxe.lang.Runtime.getField(cellSelf, "globalMap", 1487753465, true) : null;
				object openCells = (globalMap != null) ? haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true) : null;
				object cellState = (openCells != null) ? haxe.root.Reflect.@field(openCells, cellId) : null;
				object existingReward = (cellState != null) ? haxe.lang.Runtime.getField(cellState, "battleReward", 2141130439, true) : null;
				if (existingReward != null) {
					if (setResources) {
						if (haxe.lang.Runtime.getField(existingReward, "resources", 967890917, true) != null) {
							object existingResources = haxe.lang.Runtime.getField(existingReward, "resources", 967890917, true);
							if (existingResources == null) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1344: characters 94-124)");
							}
							// An existing but empty resources object counts as missing, so it is
							// filled again.
							needResources = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(existingResources).length == 0;
						}
						else {
							needResources = true;
						}
					}
					else {
						needResources = false;
					}
					needReputation = haxe.lang.Runtime.getField(existingReward, "reputation", 1779036217, true) == null;
					needConsumables = (haxe.root.Array) (haxe.lang.Runtime.getField(existingReward, "consumables", 1021241968, true)) == null;
					// Starting from a copy of the existing reward keeps its fields and leaves the
					// stored one untouched until setCellBattleReward writes the result.
					reward = evtedor.core.CopyObject.copyObjectDynamic(existingReward);
				}
				if (target == "temporaryBuff") {
					needConsumables = false;
				}
				switch (target) {
					case "beachBase":
					{
						throw haxe.lang.HaxeException.wrap("Не реализовано!");
					}
					
					case "clanBase":
					{
						throw haxe.lang.HaxeException.wrap("Не реализовано!");
					}
					
					case "clanHeadhuntingBase":
					{
						throw haxe.lang.HaxeException.wrap("Не реализовано!");
					}
					
					case "decor":
					{
						throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat("Попытка посчитать награду для декор-клетки ", cellId));
					}
					
					case "heroPartsCell":
					case "informersBase":
					case "mission":
					case "story":
					case "temporaryBuff":
					case "zone":
					{
						// NPC-style cells all take resources, reputation and consumables from the
						// npcZone table, then get type-specific additions.
						object npcZoneTable = this.context.defs._get(new haxe.root.Array(new object[]{"captureRewards", "npcZone"}));
						if (needResources) {
							haxe.lang.Runtime.setField(reward, "resources", 967890917, this.getRewardResourcesFromTable(npcZoneTable, targetLevel));
						}
						if (needReputation) {
							haxe.lang.Runtime.setField(reward, "reputation", 1779036217, this.getRewardReputationFromTable(npcZoneTable, targetLevel));
						}
						if (needConsumables) {
							this.trySetConsumablesRewardFromTable(time, npcZoneTable, targetLevel, reward);
						}
						switch (target) {
							case "heroPartsCell":
							{
								// A hero cell reward is drawn only when the reward has none yet;
								// firstBattle is true while the cell has no takeoverTime.
								if (reward == null || haxe.lang.Runtime.getField(reward, "heroCellReward", 1003179851, true) == null) {
									object heroCellDef = this.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
									if (heroCellDef == null) {
										throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1366: characters 43-91)");
									}
									object heroPartsDef = CastTools.to_GlobalMapCellHeroPartsDef(heroCellDef);
									object heroSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
									object heroGlobalMap = (heroSelf != null) ? haxe.lang.Runtime.getField(heroSelf, "globalMap", 1487753465, true) : null;
									object heroOpenCells = (heroGlobalMap != null) ? haxe.lang.Runtime.getField(heroGlobalMap, "openCells", 921025639, true) : null;
									object heroCellState = (heroOpenCells != null) ? haxe.root.Reflect.@field(heroOpenCells, cellId) : null;
									haxe.lang.Runtime.setField(reward, "heroCellReward", 1003179851, this.getHeroCellReward(heroPartsDef, targetLevel, ((heroCellState != null) ? haxe.lang.Runtime.getField(heroCellState, "takeoverTime", 1823906504, true) : null) == null, cellId));
								}
								break;
							}
							
							case "informersBase":
							{
								// The informers module adds its own reward parts and is told
								// whether consumables are still needed.
								this.context.modules.informers.addInformersReward(reward, needConsumables);
								break;
							}
							
							case "temporaryBuff":
							{
								// The buff multiplier applies only to resources computed in this
								// call, so a reused reward is not scaled twice.
								if (needResources) {
									object buffCellDef = this.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
									if (buffCellDef == null) {
										throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1373: characters 39-87)");
									}
									object temporaryBuffDef = CastTools.to_GlobalMapCellTemporaryBuffDef(buffCellDef);
									object buffResources = haxe.lang.Runtime.getField(reward, "resources", 967890917, true);
									if (buffResources != null) {
										haxe.lang.Runtime.setField(reward, "resources", 967890917, ResourceTools.mul(buffResources, haxe.lang.Runtime.getField_f(temporaryBuffDef, "rewardResourceMultiplier", 1390042430, true)));
									}
								}
								break;
							}
							
							default:
							{
								break;
							}
						}
						break;
					}
					
					case "militaryBase":
					{
						throw haxe.lang.HaxeException.wrap("Не реализовано!");
					}
					
					case "mine":
					{
						object mineCellDef = this.context.defs._get(new haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
						if (mineCellDef == null) {
							throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1387: characters 31-79)");
						}
						object mineDef = CastTools.to_GlobalMapCellMineDef(mineCellDef);
						// Mine rewards are the mine's capacity moved by the shared random spread
						// from commonVariables.
						double mineRewardRandomSpread = haxe.lang.Runtime.toDouble(this.context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "mineRewardRandomSpread"})));
						if (needResources) {
							haxe.lang.Runtime.setField(reward, "resources", 967890917, this.randomSpreadReward(haxe.lang.Runtime.getField(mineDef, "capacity", 1136329018, true), mineRewardRandomSpread));
						}
						break;
					}
					
					case "npcChain":
					{
						throw haxe.lang.HaxeException.wrap("Не реализовано!");
					}
					
					case "playerBase":
					{
						// Player bases take resources from createResourcesRewardPlayer, and
						// reputation and consumables from the playerBase table.
						object playerBaseTable = this.context.defs._get(new haxe.root.Array(new object[]{"captureRewards", "playerBase"}));
						if (needResources) {
							haxe.lang.Runtime.setField(reward, "resources", 967890917, this.createResourcesRewardPlayer(targetLevel));
						}
						if (needReputation) {
							haxe.lang.Runtime.setField(reward, "reputation", 1779036217, this.getRewardReputationFromTable(playerBaseTable, targetLevel));
						}
						if (needConsumables) {
							this.trySetConsumablesRewardFromTable(time, playerBaseTable, targetLevel, reward);
						}
						break;
					}
				}
				return reward;
			}
		}
		/// <summary>
		/// Draws a hero cell's reward. For abilities, the first battle gives the main ability.
		/// Later battles draw by weight from the current group, skipping abilities already taken in
		/// it; when all are taken, the group's stored list is reset first. For parts, the first
		/// battle gives the main hero's parts, and later battles pick a hero by weight. Amounts are
		/// drawn between min and max, both included. Any other reward tag throws.
		/// </summary>
		public virtual object getHeroCellReward(object cellDef, int level, bool firstBattle, string cellId) {
			unchecked {
				haxe.Log.trace.__hx_invoke2_o(0.0, haxe.lang.Runtime.concat("getHeroCellReward ", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cellDef, "prefabId", 1744026495, true))), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"getHeroCellReward", "rambo.modules.BattleModule", "BattleModule.hx"}, new int[]{1981972957}, new double[]{1413.0}));
				object heroCellReward = haxe.lang.Runtime.getField(cellDef, "heroCellReward", 1003179851, true);
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(heroCellReward).__get(0))) {
					case "abilities":
					{
						object abilities = haxe.lang.Runtime.getField(heroCellReward, "abilities", 1370543240, true);
						if (firstBattle) {
							string mainAbilityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(abilities, "mainAbility", 1313782385, true), "defId", 1461859584, true));
							int mainAbilityLevel = (int) (haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(abilities, "mainAbility", 1313782385, true), "level", 1919096196, true));
							object mainAbility = new haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{mainAbilityId}, new int[]{1919096196}, new double[]{mainAbilityLevel});
							return new haxe.lang.DynamicObject(new int[]{1370543240}, new object[]{mainAbility}, new int[]{}, new double[]{});
						}
						object recordSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
						object records = (recordSelf != null) ? haxe.lang.Runtime.getField(recordSelf, "heroCellRewardAbilitiesRecord", 517831214, true) : null;
						object record = (records != null) ? haxe.root.Reflect.@field(records, cellId) : null;
						// A cell without a record starts at group 0.
						int currentGroup = (record != null) ? (int) (haxe.lang.Runtime.getField_f(record, "currentGroup", 1627428934, true)) : 0;
						haxe.root.Array candidates = new haxe.root.Array();
						haxe.root.Array abilityIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((haxe.root.Array) (haxe.lang.Runtime.getField(abilities, "heroAbilitiesPack", 847699751, true))).__get(currentGroup));
						bool allTaken = false;
						bool groupRecorded = false;
						if (record != null && haxe.lang.Runtime.getField(record, "rewardsTaken", 1058098563, true) != null) {
							object rewardsTaken = haxe.lang.Runtime.getField(record, "rewardsTaken", 1058098563, true);
							if (rewardsTaken == null) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1443: characters 74-100)");
							}
							groupRecorded = haxe.root.Reflect.hasField(rewardsTaken, haxe.root.Std.@string((object) currentGroup));
						}
						if (groupRecorded) {
							object rewardsTaken1 = haxe.lang.Runtime.getField(record, "rewardsTaken", 1058098563, true);
							if (rewardsTaken1 == null) {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1443: characters 125-151)");
							}
							// All taken means the taken list for the group is as long as the
							// group's ability list.
							allTaken = ((haxe.root.Array) (haxe.root.Reflect.@field(rewardsTaken1, haxe.root.Std.@string((object) currentGroup)))).length == abilityIds.length;
						}
						if (allTaken) {
							this.context.storage._set(new haxe.root.Array(new object[]{"self", "heroCellRewardAbilitiesRecord", cellId, "rewardsTaken", haxe.root.Std.@string((object) currentGroup)}), (object) (new haxe.root.Array()));
						}
						int abilityIndex = 0;
						while (abilityIndex < abilityIds.length) {
							string abilityId = haxe.lang.Runtime.toString(abilityIds.__get(abilityIndex));
							abilityIndex++;
							bool available = false;
							bool groupMissing = false;
							if (record != null && haxe.lang.Runtime.getField(record, "rewardsTaken", 1058098563, true) != null) {
								object takenCheck = haxe.lang.Runtime.getField(record, "rewardsTaken", 1058098563, true);
								if (takenCheck == null) {
									throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1447: characters 80-106)");
								}
								// When the group has no taken list, every ability in it is a
								// candidate.
								groupMissing = !haxe.root.Reflect.hasField(takenCheck, haxe.root.Std.@string((object) currentGroup));
							}
							else {
								groupMissing = true;
							}
							if (!groupMissing) {
								object takenList = haxe.lang.Runtime.getField(record, "rewardsTaken", 1058098563, true);
								if (takenList == null) {
									throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1447: characters 131-157)");
								}
								available = ((haxe.root.Array) (haxe.root.Reflect.@field(takenList, haxe.root.Std.@string((object) currentGroup)))).indexOf(abilityId, null) == -1;
							}
							else {
								available = true;
							}
							if (available) {
								int weight = (int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(((haxe.root.Array) (haxe.lang.Runtime.getField(abilities, "heroAbilitiesPack", 847699751, true))).__get(currentGroup), abilityId), "weight", 27685240, true));
								candidates.push(new haxe.lang.DynamicObject(new int[]{987328971}, new object[]{abilityId}, new int[]{27685240}, new double[]{weight}));
							}
						}
						RandomModule abilityRandom = this.context.modules.random;
						haxe.lang.Function abilityWeightFunc = new BattleModule_getHeroCellReward_1450__Fun();
						// One candidate is picked by weighted random, and the card's level comes
						// from the pack entry.
						string cardId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(abilityRandom.weightedRandom(candidates, abilityWeightFunc), "cardId", 987328971, true));
						int cardLevel = (int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(((haxe.root.Array) (haxe.lang.Runtime.getField(abilities, "heroAbilitiesPack", 847699751, true))).__get(currentGroup), cardId), "level", 1919096196, true));
						object card = new haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{cardId}, new int[]{1919096196}, new double[]{cardLevel});
						return new haxe.lang.DynamicObject(new int[]{1370543240}, new object[]{card}, new int[]{}, new double[]{});
					}
					
					case "parts":
					{
						object parts = haxe.lang.Runtime.getField(heroCellReward, "parts", 1029017888, true);
						if (firstBattle) {
							int minAmount = (int) (haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(parts, "mainHero", 495824083, true), "min", 5443986, true));
							int maxAmount = (int) (haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(parts, "mainHero", 495824083, true), "max", 5442212, true));
							// The amount is min + floor(r·(max − min + 1)), so min 3 and max 5
							// give 3 at r 0 and 5 at r 0.99.
							int amount = minAmount + (int) (this.context.modules.random.random() * (maxAmount - minAmount + 1));
							string mainHeroId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(parts, "mainHero", 495824083, true), "defId", 1461859584, true));
							object mainHeroParts = new haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{mainHeroId}, new int[]{1426264536}, new double[]{amount});
							return new haxe.lang.DynamicObject(new int[]{1029017888}, new object[]{mainHeroParts}, new int[]{}, new double[]{});
						}
						haxe.root.Array heroCandidates = new haxe.root.Array();
						int heroIndex = 0;
						// Every hero in the parts pack is a candidate, weighted by its pack entry.
						haxe.root.Array heroIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(parts, "heroPartsPack", 1943108799, true));
						while (heroIndex < heroIds.length) {
							string candidateId = haxe.lang.Runtime.toString(heroIds.__get(heroIndex));
							heroIndex++;
							int weight = (int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(haxe.lang.Runtime.getField(parts, "heroPartsPack", 1943108799, true), candidateId), "weight", 27685240, true));
							heroCandidates.push(new haxe.lang.DynamicObject(new int[]{138734197}, new object[]{candidateId}, new int[]{27685240}, new double[]{weight}));
						}
						RandomModule heroRandom = this.context.modules.random;
						haxe.lang.Function heroWeightFunc = new BattleModule_getHeroCellReward_1426__Fun();
						string heroId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(heroRandom.weightedRandom(heroCandidates, heroWeightFunc), "heroId", 138734197, true));
						RandomModule amountRandom = this.context.modules.random;
						int minParts = (int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(haxe.lang.Runtime.getField(parts, "heroPartsPack", 1943108799, true), heroId), "min", 5443986, true));
						int maxParts = (int) (haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(haxe.lang.Runtime.getField(parts, "heroPartsPack", 1943108799, true), heroId), "max", 5442212, true));
						int partsAmount = minParts + (int) (amountRandom.random() * (maxParts - minParts + 1));
						object heroParts = new haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{heroId}, new int[]{1426264536}, new double[]{partsAmount});
						return new haxe.lang.DynamicObject(new int[]{1029017888}, new object[]{heroParts}, new int[]{}, new double[]{});
					}
					
					default:
					{
						throw haxe.lang.HaxeException.wrap("invalid choice");
					}
				}
			}
		}
		/// <summary>
		/// Draws resources from the captureRewards playerBase table for the given level; carrier,
		/// revenge and player base rewards all use it.
		/// </summary>
		public virtual object createResourcesRewardPlayer(int targetLevel) {
			unchecked {
				return this.getRewardResourcesFromTable(this.context.defs._get(new haxe.root.Array(new object[]{"captureRewards", "playerBase"})), targetLevel);
			}
		}
		/// <summary>
		/// Removes the stored reward at stake for the current battle. Revenge battles lose their
		/// report's battleReward and cell battles their cell's battleReward, while other kinds are
		/// left alone. It throws without currentBattle, so it must run before endBattle deletes the
		/// record.
		/// </summary>
		public virtual void removeCurrentBattleReward() {
			unchecked {
				object battleSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object currentBattle = (battleSelf != null) ? haxe.lang.Runtime.getField(battleSelf, "currentBattle", 960054865, true) : null;
				if (currentBattle == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:1467: characters 9-55)");
				}
				object kind = haxe.lang.Runtime.getField(currentBattle, "kind", 1191829844, true);
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(kind).__get(0))) {
					case "battleReportId":
					{
						this.context.storage._delete(new haxe.root.Array(new object[]{"self", "battleReports", haxe.root.Std.@string((object) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(kind, "battleReportId", 868125447, true)))), "battleReward"}));
						break;
					}
					
					case "cellId":
					{
						this.context.storage._delete(new haxe.root.Array(new object[]{"self", "globalMap", "openCells", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(kind, "cellId", 75664925, true)), "battleReward"}));
						break;
					}
					
					default:
					{
						break;
					}
				}
			}
		}
		/// <summary>
		/// Dynamic field writes for the three fields, matched by hash; any other name goes to the
		/// base object.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 648696890:
					{
						this.changeHandler = (BattleResultChangeHandler) (value);
						return value;
					}
					
					case 1266198923:
					{
						this.rewardPacks = (RewardPacksModule) (value);
						return value;
					}
					
					case 427267567:
					{
						this.context = (Context) (value);
						return value;
					}
					
					default:
					{
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
				}
			}
		}
		/// <summary>
		/// Dynamic field reads: a method name returns a Closure bound to this instance, a field
		/// name returns its value, and anything else goes to the base object.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 105709244: return new haxe.lang.Closure(this, "removeCurrentBattleReward", 105709244);
					case 57499417: return new haxe.lang.Closure(this, "createResourcesRewardPlayer", 57499417);
					case 775880321: return new haxe.lang.Closure(this, "getHeroCellReward", 775880321);
					case 379871909: return new haxe.lang.Closure(this, "createCellBattleReward", 379871909);
					case 634411701: return new haxe.lang.Closure(this, "setBattleReportBattleReward", 634411701);
					case 464438091: return new haxe.lang.Closure(this, "setCellBattleReward", 464438091);
					case 671209036: return new haxe.lang.Closure(this, "trySetConsumablesRewardFromTable", 671209036);
					case 859688760: return new haxe.lang.Closure(this, "modifyTemporaryBuffEndBattleReward", 859688760);
					case 1145942310: return new haxe.lang.Closure(this, "getRewardReputationFromTable", 1145942310);
					case 2016598948: return new haxe.lang.Closure(this, "getRewardResourcesFromTable", 2016598948);
					case 1794183397: return new haxe.lang.Closure(this, "randomSpreadReward", 1794183397);
					case 511378897: return new haxe.lang.Closure(this, "sendCaptureMine", 511378897);
					case 12904047: return new haxe.lang.Closure(this, "applySquadLoss", 12904047);
					case 1228190583: return new haxe.lang.Closure(this, "applySquadSavedHealth", 1228190583);
					case 111676964: return new haxe.lang.Closure(this, "applyChainLosses", 111676964);
					case 542851359: return new haxe.lang.Closure(this, "applyLosses", 542851359);
					case 1419619525: return new haxe.lang.Closure(this, "applyLeagueResourceRewardBonus", 1419619525);
					case 1643797206: return new haxe.lang.Closure(this, "calculateRewardResourceWithBonus", 1643797206);
					case 411766356: return new haxe.lang.Closure(this, "getHeroesMultipliers", 411766356);
					case 1545842812: return new haxe.lang.Closure(this, "calculateEndBattleReward", 1545842812);
					case 1193271599: return new haxe.lang.Closure(this, "calculateRewardResourceWithResourceLimits", 1193271599);
					case 1637280227: return new haxe.lang.Closure(this, "getWinRating", 1637280227);
					case 1940950306: return new haxe.lang.Closure(this, "getRatingReward", 1940950306);
					case 626475378: return new haxe.lang.Closure(this, "createSquadReport", 626475378);
					case 1965518120: return new haxe.lang.Closure(this, "createBattleReport", 1965518120);
					case 805057823: return new haxe.lang.Closure(this, "endBattleReportBattle", 805057823);
					case 1602480914: return new haxe.lang.Closure(this, "endClanWarFirstPeriodBattle", 1602480914);
					case 110482031: return new haxe.lang.Closure(this, "getDamageData", 110482031);
					case 1501969907: return new haxe.lang.Closure(this, "endNpcChainBattle", 1501969907);
					case 1603782709: return new haxe.lang.Closure(this, "endCellBattle", 1603782709);
					case 440080805: return new haxe.lang.Closure(this, "getDamage", 440080805);
					case 1851404065: return new haxe.lang.Closure(this, "setSquadsDeployed", 1851404065);
					case 1133046257: return new haxe.lang.Closure(this, "getWarPointsPerHpPct", 1133046257);
					case 1352635510: return new haxe.lang.Closure(this, "calcPointsForCarrierDamage", 1352635510);
					case 2086230335: return new haxe.lang.Closure(this, "endClanCarrierBattle", 2086230335);
					case 584515107: return new haxe.lang.Closure(this, "endClanMemberBattle", 584515107);
					case 1736920854: return new haxe.lang.Closure(this, "endClanHeadhuntingBattle", 1736920854);
					case 364843891: return new haxe.lang.Closure(this, "endBattle", 364843891);
					case 394295409: return new haxe.lang.Closure(this, "disableShield", 394295409);
					case 1415179450: return new haxe.lang.Closure(this, "startNpcChainBattle", 1415179450);
					case 434272409: return new haxe.lang.Closure(this, "startClanWarFirstPeriodBattle", 434272409);
					case 1576817510: return new haxe.lang.Closure(this, "startBattleReportBattle", 1576817510);
					case 1418103675: return new haxe.lang.Closure(this, "startOwnBaseDuelClubBattle", 1418103675);
					case 17614716: return new haxe.lang.Closure(this, "startCellBattle", 17614716);
					case 861039948: return new haxe.lang.Closure(this, "canStartCellBattle", 861039948);
					case 1987090515: return new haxe.lang.Closure(this, "spendMoneyForStartBattle", 1987090515);
					case 648696890: return this.changeHandler;
					case 1266198923: return this.rewardPacks;
					case 427267567: return this.context;
					default: return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}
		/// <summary>
		/// Dynamic calls: each case converts the argument array with the runtime converters in
		/// parameter order and calls the method. Methods without a result break out of the switch
		/// and return null.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 105709244: this.removeCurrentBattleReward(); break;
					case 57499417: return this.createResourcesRewardPlayer(haxe.lang.Runtime.toInt(dynargs[0]));
					case 775880321: return this.getHeroCellReward(dynargs[0], haxe.lang.Runtime.toInt(dynargs[1]), haxe.lang.Runtime.toBool(dynargs[2]), haxe.lang.Runtime.toString(dynargs[3]));
					case 379871909: return this.createCellBattleReward(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]), haxe.lang.Runtime.toInt(dynargs[2]), haxe.lang.Runtime.toString(dynargs[3]), haxe.lang.Runtime.toBool(dynargs[4]));
					case 634411701: this.setBattleReportBattleReward(haxe.lang.Runtime.toInt(dynargs[0])); break;
					case 464438091: this.setCellBattleReward(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]), dynargs[2]); break;
					case 671209036: this.trySetConsumablesRewardFromTable(haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], haxe.lang.Runtime.toInt(dynargs[2]), dynargs[3]); break;
					case 859688760: this.modifyTemporaryBuffEndBattleReward(dynargs[0], dynargs[1], dynargs[2]); break;
					case 1145942310: return this.getRewardReputationFromTable(dynargs[0], haxe.lang.Runtime.toInt(dynargs[1]));
					case 2016598948: return this.getRewardResourcesFromTable(dynargs[0], haxe.lang.Runtime.toInt(dynargs[1]));
					case 1794183397: return this.randomSpreadReward(dynargs[0], haxe.lang.Runtime.toDouble(dynargs[1]));
					case 511378897: this.sendCaptureMine(haxe.lang.Runtime.toString(dynargs[0])); break;
					case 12904047: this.applySquadLoss(dynargs[0], haxe.lang.Runtime.toBool(dynargs[1]), haxe.lang.Runtime.toInt(dynargs[2]), haxe.lang.Runtime.toDouble(dynargs[3])); break;
					case 1228190583: this.applySquadSavedHealth(dynargs[0], haxe.lang.Runtime.toInt(dynargs[1]), (haxe.root.Array) (dynargs[2])); break;
					case 111676964: this.applyChainLosses(haxe.lang.Runtime.toDouble(dynargs[0]), (haxe.ds.IntMap) (dynargs[1]), haxe.lang.Runtime.toString(dynargs[2])); break;
					case 542851359: this.applyLosses(haxe.lang.Runtime.toDouble(dynargs[0]), (haxe.ds.IntMap) (dynargs[1])); break;
					case 1419619525: return this.applyLeagueResourceRewardBonus(dynargs[0]);
					case 1643797206: return this.calculateRewardResourceWithBonus(dynargs[0]);
					case 411766356: return this.getHeroesMultipliers();
					case 1545842812: return this.calculateEndBattleReward(dynargs[0]);
					case 1193271599: return this.calculateRewardResourceWithResourceLimits(dynargs[0]);
					case 1637280227: return this.getWinRating(haxe.lang.Runtime.toString(dynargs[0]));
					case 1940950306: return this.getRatingReward(haxe.lang.Runtime.toString(dynargs[0]));
					case 626475378: return this.createSquadReport(haxe.lang.Runtime.toInt(dynargs[0]), dynargs[1], (evtedor.battle.SquadResult) (dynargs[2]));
					case 1965518120: return this.createBattleReport(haxe.lang.Runtime.toString(dynargs[0]), (evtedor.battle.ProcessResult) (dynargs[1]), haxe.lang.Runtime.toString(dynargs[2]), haxe.lang.Runtime.toInt(dynargs[3]), haxe.lang.Runtime.toString(dynargs[4]), haxe.lang.Runtime.toDouble(dynargs[5]), haxe.lang.Runtime.toBool(dynargs[6]), haxe.lang.Runtime.toString(dynargs[7]), dynargs[8], haxe.lang.Runtime.toString(dynargs[9]));
					case 805057823: return this.endBattleReportBattle(haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], haxe.lang.Runtime.toInt(dynargs[2]), (evtedor.battle.ProcessResult) (dynargs[3]), haxe.lang.Runtime.toInt(dynargs[4]));
					case 1602480914: return this.endClanWarFirstPeriodBattle(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toBool(dynargs[1]));
					case 110482031: return this.getDamageData((haxe.ds.IntMap) (dynargs[0]), (haxe.root.Array) (dynargs[1]), (haxe.ds.StringMap) (dynargs[2]), haxe.lang.Runtime.toInt(dynargs[3]), (haxe.ds.StringMap) (dynargs[4]));
					case 1501969907: return this.endNpcChainBattle(haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], dynargs[2], haxe.lang.Runtime.toBool(dynargs[3]), (haxe.ds.IntMap) (dynargs[4]), (haxe.ds.IntMap) (dynargs[5]), (haxe.root.Array) (dynargs[6]), (haxe.ds.StringMap) (dynargs[7]), haxe.lang.Runtime.toInt(dynargs[8]), (haxe.ds.StringMap) (dynargs[9]));
					case 1603782709: return this.endCellBattle(haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], haxe.lang.Runtime.toInt(dynargs[2]), (evtedor.battle.ProcessResult) (dynargs[3]), haxe.lang.Runtime.toString(dynargs[4]));
					case 440080805: return this.getDamage((evtedor.battle.ProcessResult) (dynargs[0]));
					case 1851404065: this.setSquadsDeployed(haxe.lang.Runtime.toInt(dynargs[0]), (evtedor.battle.ProcessResult) (dynargs[1])); break;
					case 1133046257: return this.getWarPointsPerHpPct(haxe.lang.Runtime.toInt(dynargs[0]));
					case 1352635510: return this.calcPointsForCarrierDamage(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]));
					case 2086230335: return this.endClanCarrierBattle(haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], dynargs[2], (evtedor.battle.ProcessResult) (dynargs[3]), haxe.lang.Runtime.toInt(dynargs[4]));
					case 584515107: return this.endClanMemberBattle(haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1], dynargs[2], (evtedor.battle.ProcessResult) (dynargs[3]), haxe.lang.Runtime.toInt(dynargs[4]));
					case 1736920854: return this.endClanHeadhuntingBattle(dynargs[0], (evtedor.battle.ProcessResult) (dynargs[1]));
					case 364843891: return this.endBattle(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]));
					case 394295409: this.disableShield(); break;
					case 1415179450: this.startNpcChainBattle(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]), haxe.lang.Runtime.toString(dynargs[2]), haxe.lang.Runtime.toBool(dynargs[3]), haxe.lang.Runtime.toBool(dynargs[4])); break;
					case 434272409: this.startClanWarFirstPeriodBattle(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]), haxe.lang.Runtime.toBool(dynargs[2])); break;
					case 1576817510: this.startBattleReportBattle(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]), haxe.lang.Runtime.toBool(dynargs[2])); break;
					case 1418103675: this.startOwnBaseDuelClubBattle(haxe.lang.Runtime.toDouble(dynargs[0]), (haxe.root.Array) (dynargs[1]), dynargs[2], haxe.lang.Runtime.toString(dynargs[3])); break;
					case 17614716: this.startCellBattle(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]), haxe.lang.Runtime.toBool(dynargs[2]), (haxe.root.Array) (dynargs[3])); break;
					case 861039948: return this.canStartCellBattle(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toString(dynargs[1]), haxe.lang.Runtime.toBool(dynargs[2]));
					case 1987090515: this.spendMoneyForStartBattle(haxe.lang.Runtime.toBool(dynargs[0])); break;
					default: return base.__hx_invokeField(@field, hash, dynargs);
				}
				return null;
			}
		}
		/// <summary>
		/// Lists the three instance fields for reflection, then adds the base class fields.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array baseArr) {
			unchecked {
				baseArr.push("changeHandler");
				baseArr.push("rewardPacks");
				baseArr.push("context");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
