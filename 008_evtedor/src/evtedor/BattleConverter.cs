/*
 * Builds the battle engine's static definitions and its starting state from the game context,
 * combining player storage under context.storage.data with design tables read through
 * context.defs._get key paths. doConvertDefs assembles an evtedor.battle.Defs by running the
 * per-kind converters for maps, actions, map objects, units, heroes, skills, ability effects and
 * perks. doConvertState builds an InitState from the same kinds of input plus the two sides' perk
 * providers and the battle modifiers. convertDefsForNpcChain is the NPC-chain entry point: it
 * filters actions and units for the chain, reads the chain's squads, calls doConvertDefs and then
 * scales map object stats by the chain's nightmare modifier. Hero lists are passed as function
 * values that take a per-hero callback, so defending heroes are listed by whatever getHeroes
 * function the caller builds. Most missing required storage or def values end the conversion with
 * a HaxeException instead of producing partial output.
 */
namespace evtedor {
	public class BattleConverter {
		/// <summary>
		/// Neutral nightmare modifier: a dynamic object with two float fields, both 1.0. The same
		/// field ids are read as damage and health in convertDefsForNpcChain, so applying this
		/// modifier leaves every stat unchanged.
		/// </summary>
		public static object defaultNightmareBattleModifier;
		static BattleConverter() {
			defaultNightmareBattleModifier = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{501518447, 2097555612}, new double[]{1.0, 1.0});
		}
		/// <summary>
		/// Builds the Defs for a battle in an NPC chain cell. It reads the map items from storage,
		/// limits actions and unit defs to what the chain allows, reads the chain's squads from
		/// self.npcChains, and runs the shared doConvertDefs with no battle modifiers. Afterwards
		/// it scales map object health and damage by the cell's nightmare modifier and replaces the
		/// battle map's ambient prefab with the one the chain query returns for this cell.
		/// </summary>
		public static evtedor.battle.Defs convertDefsForNpcChain(Context context, double time, string chainDefId, string cellId, string locationId) {
			// map.items is required. If either the map record or its items are missing, the
			// conversion stops with a HaxeException instead of building an empty battlefield.
			object map = haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			object items = map != null ? haxe.lang.Runtime.getField(map, "items", 1108126720, true) : null;
			object mapItems = null;
			if(items != null) {
				mapItems = items;
			} else {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:52: characters 24-61)"));
			}
			// Both filtered tables are computed before doConvertDefs so that the action defs, unit
			// defs and squad validation all see the same restricted sets.
			object actions = BattleConverter.getAvailableActions(context, chainDefId);
			object unitDefs = BattleConverter.getAvailableUnitDefs(context, chainDefId);
			// The getHeroes function captures the map items and the context. The hero converters
			// call it with a per-hero callback, and that is how defending heroes reach the hero,
			// skill and state tables.
			haxe.lang.Function getHeroes = new BattleConverter_convertDefsForNpcChain_55__Fun(mapItems, context);
			object self = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			object npcChains = self != null ? haxe.lang.Runtime.getField(self, "npcChains", 714946835, true) : null;
			// The chain record is looked up by chainDefId under self.npcChains. A missing self,
			// npcChains, chain or squads field all end in the same exception below.
			object chain = npcChains != null ? haxe.root.Reflect.@field(npcChains, chainDefId) : null;
			object chainSquads = chain != null ? haxe.lang.Runtime.getField(chain, "squads", 1492251769, true) : null;
			object squads = null;
			if(chainSquads != null) {
				squads = chainSquads;
			} else {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:55: characters 130-191)"));
			}
			// An empty modifiers array is passed, so convertHeroSkillDefs adds no attack or
			// defense effect skills for NPC chain battles.
			evtedor.battle.Defs def = BattleConverter.doConvertDefs(context, time, mapItems, actions, unitDefs, getHeroes, locationId, squads, new haxe.root.Array(new object[]{}));
			// The modifier is asked for per chain and cell. Scaling is skipped entirely when both
			// multipliers equal 1.0 exactly, as they do in defaultNightmareBattleModifier.
			object nightmareBattleModifier = context.modules.npcChain.queries.getNightmareBattleModifier(chainDefId, cellId);
			if(haxe.lang.Runtime.getField_f(nightmareBattleModifier, "health", 2097555612, true) != 1.0 || haxe.lang.Runtime.getField_f(nightmareBattleModifier, "damage", 501518447, true) != 1.0) {
				// Walks every MapObjectDef in def.objects and then every level inside it. Each
				// level object belongs to exactly one map object, because convertLevels creates
				// fresh level objects and mergeMapItems moves them rather than sharing them, so no
				// level is scaled twice.
				object mapsIter = new haxe.ds._StringMap.StringMapValueIterator((haxe.ds.StringMap)(object)def.objects);
				while(haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(mapsIter, "hasNext", 407283053, (object[])null))) {
					object lvlsIter = new haxe.ds._IntMap.IntMapValueIterator((haxe.ds.IntMap)(object)((evtedor.battle.MapObjectDef)haxe.lang.Runtime.callField(mapsIter, "next", 1224901875, (object[])null)).levels);
					while(haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(lvlsIter, "hasNext", 407283053, (object[])null))) {
						evtedor.battle.MapObjectLevelDef lvl = (evtedor.battle.MapObjectLevelDef)haxe.lang.Runtime.callField(lvlsIter, "next", 1224901875, (object[])null);
						// The product is truncated to int. For example, health 1200 with a health
						// multiplier of 1.5 gives 1800, and damage 75 with 1.5 gives 112.
						lvl.health = (int)(lvl.health * haxe.lang.Runtime.getField_f(nightmareBattleModifier, "health", 2097555612, true));
						lvl.damage = (int)(lvl.damage * haxe.lang.Runtime.getField_f(nightmareBattleModifier, "damage", 501518447, true));
					}
				}
			}
			((evtedor.battle.MapDef)((haxe.ds.StringMap)(object)def.maps).@get(locationId)).ambient = context.modules.npcChain.queries.getAmbientPrefab(chainDefId, cellId);
			// Just before this return, the ambient of the map stored under locationId has been
			// overwritten with the chain's prefab. That lookup depends on convertMapDefs having
			// keyed its single map entry by the same location string that doConvertDefs received.
			return def;
		}
		/// <summary>
		/// Returns a deep copy of the player's self.actions with the chain's forbidden actions
		/// deleted, so storage itself is never modified. A null forbidden list returns the full
		/// copy.
		/// </summary>
		public static object getAvailableActions(Context context, string chainDefId) {
			object self = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			object selfActions = self != null ? haxe.lang.Runtime.getField(self, "actions", 1731068925, true) : null;
			object myActions = null;
			if(selfActions != null) {
				myActions = selfActions;
			} else {
				// self.actions is required here. Without it, no action table can be built for the
				// battle.
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:74: characters 34-74)"));
			}
			object myActionsCopy = evtedor.core.CopyObject.copyObjectDynamic(myActions);
			haxe.root.Array forbiddenActions = context.modules.npcChain.queries.getForbiddenActions(chainDefId);
			string retreatAction = "retreat";
			if(forbiddenActions != null) {
				int index = 0;
				int count = forbiddenActions.length;
				while(index < count) {
					string forbiddenAction = haxe.lang.Runtime.toString(forbiddenActions.__get(index));
					++index;
					// The retreat action is exempt: for a forbidden list of [a, retreat], only a
					// is deleted. As a result, retreat stays available in every chain battle that
					// the player has it for.
					if(forbiddenAction == retreatAction) {
						continue;
					}
					haxe.root.Reflect.deleteField(myActionsCopy, forbiddenAction);
				}
			}
			return myActionsCopy;
		}
		/// <summary>
		/// Builds the unit def table allowed in a chain battle. The allowed ids are the chain's
		/// available units, plus the unit produced by each chain-available action, plus every
		/// militia unit named in heroAbilityEffects. It returns a copy of defs.units keeping only
		/// those ids.
		/// </summary>
		public static object getAvailableUnitDefs(Context context, string chainDefId) {
			// The chain's unit list is copied before anything is pushed onto it, so the array held
			// by the npcChain queries is not extended.
			haxe.root.Array availableUnits = (haxe.root.Array)evtedor.core.CopyObject.copyObjectDynamic(context.modules.npcChain.queries.getAvailableUnits(chainDefId));
			haxe.root.Array availableActions = context.modules.npcChain.queries.getAvailableActions(chainDefId);
			int actionIndex = 0;
			while(actionIndex < availableActions.length) {
				object availableAction = availableActions.__get(actionIndex);
				++actionIndex;
				// Every action the chain allows must have a def under actions. A missing one
				// throws instead of being skipped.
				object actionDef = context.defs._get(new haxe.root.Array(new object[]{"actions", haxe.lang.Runtime.toString(availableAction)}));
				if(actionDef == null) {
					throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:93: characters 29-71)"));
				}
				string unit = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(actionDef, "unit", 1302973060, true));
				// Actions without a unit add nothing, and a unit already in the list is not added
				// twice.
				if(unit != null && availableUnits.indexOf(unit, null) < 0) {
					availableUnits.push(unit);
				}
			}
			object effects = context.defs._get(new haxe.root.Array(new object[]{"heroAbilityEffects"}));
			int effectIndex = 0;
			haxe.root.Array effectTypes = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(effects);
			while(effectIndex < effectTypes.length) {
				string effectType = haxe.lang.Runtime.toString(effectTypes.__get(effectIndex));
				++effectIndex;
				object effect = haxe.lang.Runtime.getField(haxe.root.Reflect.@field(effects, effectType), "effect", 1621318289, true);
				// An ability effect is an object with a single key naming its kind; the first
				// reflected field is that kind. Militia ids are pushed without a duplicate check,
				// which is harmless because the list is only used for membership tests below.
				if(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(effect).__get(0)) == "militia") {
					availableUnits.push(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(effect, "militia", 623043091, true), "unitId", 1670689663, true)));
				}
			}
			// The whole units table is deep-copied first, so deleting fields afterwards cannot
			// alter context.defs. The key list is fetched before the loop, so deleting fields
			// during the walk does not disturb the iteration.
			object unitDefs1 = evtedor.core.CopyObject.copyObjectDynamic(context.defs._get(new haxe.root.Array(new object[]{"units"})));
			int unitIndex = 0;
			haxe.root.Array unitDefIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(unitDefs1);
			while(unitIndex < unitDefIds.length) {
				string unitDefId = haxe.lang.Runtime.toString(unitDefIds.__get(unitIndex));
				++unitIndex;
				if(availableUnits.indexOf(unitDefId, null) == -1) {
					haxe.root.Reflect.deleteField(unitDefs1, unitDefId);
				}
			}
			return unitDefs1;
		}
		/// <summary>
		/// Shared builder behind the NPC chain path and any other caller. It fills common numeric
		/// settings from commonVariables and then runs the converters in order: maps, actions,
		/// objects, units, heroes, skills, hero ability effects, and finally perks. Perks come last
		/// because they are written into the skills map built just before them.
		/// </summary>
		public static evtedor.battle.Defs doConvertDefs(Context context, double time, object mapItems, object actions, object unitDefs, haxe.lang.Function getHeroes, string location, object squads, haxe.root.Array battleModifiers) {
			evtedor.battle.Defs defs = new evtedor.battle.Defs();
			// The commonVariables entries are read through toInt, except minEnergyGainMultiplier
			// below, which stays a double.
			defs.minUnitMoveSpeedup = haxe.lang.Runtime.toInt(context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "minUnitMoveSpeedup"})));
			defs.minUnitShootSpeedup = haxe.lang.Runtime.toInt(context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "minUnitShootSpeedup"})));
			defs.deploymentDistanceFromBorder = haxe.lang.Runtime.toInt(context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "deploymentDistanceFromBorder"})));
			defs.mineTriggerInterval = haxe.lang.Runtime.toInt(context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "mineTriggerInterval"})));
			defs.maps = BattleConverter.convertMapDefs(context, location);
			// The raw actions def table is fetched once and shared by both convertActionDefs and
			// convertUnitDefs, which needs it to find the unit each action deploys.
			object actionDefs = context.defs._get(new haxe.root.Array(new object[]{"actions"}));
			defs.actions = BattleConverter.convertActionDefs(actions, actionDefs);
			// Map object defs are built only from items actually present in mapItems. Expired
			// items and items of battle type None are dropped inside convertItemDefs.
			defs.objects = BattleConverter.convertItemDefs(time, mapItems, context.defs._get(new haxe.root.Array(new object[]{"mapItems"})));
			object heroDefs = context.defs._get(new haxe.root.Array(new object[]{"heroes"}));
			object self = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			object selfHeroes = self != null ? haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null;
			// A missing self.heroes becomes an empty object rather than an error, unlike
			// self.units just below, which must be present.
			object attackHeroes = selfHeroes != null ? selfHeroes : new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object self1 = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			object selfUnits = self1 != null ? haxe.lang.Runtime.getField(self1, "units", 652700015, true) : null;
			object units = null;
			if(selfUnits != null) {
				units = selfUnits;
			} else {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:145: characters 46-84)"));
			}
			// convertUnitDefs throws when a squad carries a unit id missing from unitDefs, so
			// unitDefs also acts as the allowed-unit list here.
			defs.units = BattleConverter.convertUnitDefs(squads, units, actions, unitDefs, actionDefs, context);
			defs.heroes = BattleConverter.convertHeroDefs(squads, mapItems, heroDefs, attackHeroes, getHeroes);
			object heroSkillDefs = context.defs._get(new haxe.root.Array(new object[]{"heroSkills"}));
			haxe.root.Array heroFuseDefs = (haxe.root.Array)context.defs._get(new haxe.root.Array(new object[]{"heroFuses"}));
			// Skill defs cover the attacking squads' heroes, the defending heroes reached through
			// getHeroes, and the attack or defense effects listed in battleModifiers.
			defs.skills = BattleConverter.convertHeroSkillDefs(squads, mapItems, heroDefs, heroSkillDefs, heroFuseDefs, attackHeroes, getHeroes, battleModifiers);
			defs.minEnergyGainMultiplier = haxe.lang.Runtime.toDouble(context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "minEnergyGainMultiplier"})));
			defs.heroAbilityEffects = BattleConverter.convertHeroAbilityEffects(context.defs._get(new haxe.root.Array(new object[]{"heroAbilityEffects"})));
			// Perk ids share the skills map with hero skill ids, so a perk whose id equals a skill
			// id replaces that skill's def. This call must therefore stay after defs.skills is
			// assigned.
			BattleConverter.convertPerksToSkills(defs.skills, context.defs._get(new haxe.root.Array(new object[]{"perkTypes"})));
			return defs;
		}
		/// <summary>
		/// Returns a copy of self.actions with every action listed in a prohibitedActions battle
		/// modifier deleted. Unlike getAvailableActions, retreat gets no exemption here.
		/// </summary>
		public static object filterSelfActions(haxe.root.Array battleModifiers, Context context) {
			object self = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			object selfActions = self != null ? haxe.lang.Runtime.getField(self, "actions", 1731068925, true) : null;
			object myActions = null;
			if(selfActions != null) {
				myActions = selfActions;
			} else {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:168: characters 33-73)"));
			}
			object myActionsCopy = evtedor.core.CopyObject.copyObjectDynamic(myActions);
			int modifierIndex = 0;
			int modifierCount = battleModifiers.length;
			while(modifierIndex < modifierCount) {
				object battleModifier = battleModifiers.__get(modifierIndex);
				++modifierIndex;
				object modification = haxe.lang.Runtime.getField(battleModifier, "modification", 363072348, true);
				// The modification object's first reflected field names its kind. Modifiers of any
				// other kind are ignored by this filter.
				if(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(modification).__get(0)) == "prohibitedActions") {
					haxe.root.Array prohibitedActions = (haxe.root.Array)haxe.lang.Runtime.getField(modification, "prohibitedActions", 927481951, true);
					int actionIndex = 0;
					int actionCount = prohibitedActions.length;
					while(actionIndex < actionCount) {
						string prohibitedAction = haxe.lang.Runtime.toString(prohibitedActions.__get(actionIndex));
						++actionIndex;
						haxe.root.Reflect.deleteField(myActionsCopy, prohibitedAction);
					}
				}
			}
			return myActionsCopy;
		}
		/// <summary>
		/// Builds the battle's starting state. It sets the map id, the attacker's energy and the
		/// action levels, then adds the map objects, attacking squads and defending heroes, the
		/// per-side perk bonuses, an empty cast counter and the environmental modifiers.
		/// selfPerkProvider is used for the attacking side, and the second provider feeds the
		/// defending heroes and the Defense perks.
		/// </summary>
		public static evtedor.battle.InitState doConvertState(Context context, double time, object mapItems, object actions, haxe.lang.Function getHeroes, string location, object squads, bool applyDamageState, bool useDeadHeroes, object savedHeroesHealth, evtedor.modules.perks.IPerksProvider selfPerkProvider, evtedor.modules.perks.IPerksProvider tergetPerkProvider, string relevantHeroSkillType, object nightmareBattleModifier, haxe.root.Array battleModifiers) {
			evtedor.battle.InitState value = new evtedor.battle.InitState();
			// The seed is fixed at 0 in every state built here.
			value.seed = 0;
			value.mapId = location;
			value.energy = BattleConverter.convertEnergyState(context, selfPerkProvider);
			haxe.ds.StringMap actionLevels = new haxe.ds.StringMap();
			int actionIndex = 0;
			// Maps each action id in actions to its stored level, truncated to int. For example,
			// an action record with level 2 becomes an entry of 2 under its id.
			haxe.root.Array actionIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(actions);
			while(actionIndex < actionIds.length) {
				string actionId = haxe.lang.Runtime.toString(actionIds.__get(actionIndex));
				++actionIndex;
				actionLevels.@set(actionId, (object)(int)haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(actions, actionId), "level", 1919096196, true));
			}
			value.actions = actionLevels;
			// When applyDamageState is false, every object starts with the same full damage value;
			// see convertObjectsState.
			value.objects = BattleConverter.convertObjectsState(time, mapItems, context.defs._get(new haxe.root.Array(new object[]{"mapItems"})), applyDamageState);
			value.squads = BattleConverter.convertSquadsState(squads, context, useDeadHeroes, selfPerkProvider, battleModifiers);
			value.heroes = BattleConverter.convertHeroesState(getHeroes, context, savedHeroesHealth, tergetPerkProvider, relevantHeroSkillType, nightmareBattleModifier);
			// The role strings Attack and Defense are what isPerkActive compares against, so they
			// decide which perk types each side receives.
			value.attackerPerks = BattleConverter.convertPerks(context, selfPerkProvider, "Attack");
			value.defenderPerks = BattleConverter.convertPerks(context, tergetPerkProvider, "Defense");
			value.actionCastCount = new haxe.ds.StringMap();
			value.environmentalModifiers = BattleConverter.convertBattleModifiers(battleModifiers, context);
			return value;
		}
		/// <summary>
		/// Sorts battle modifiers into the attack, defense and defenseAbilities lists of
		/// EnvironmentalModifiers, keeping their input order. Modifier kinds not listed in the
		/// switch are ignored.
		/// </summary>
		public static evtedor.battle.EnvironmentalModifiers convertBattleModifiers(haxe.root.Array battleModifiers, Context context) {
			evtedor.battle.EnvironmentalModifiers mods = new evtedor.battle.EnvironmentalModifiers();
			int modifierIndex = 0;
			int modifierCount = battleModifiers.length;
			while(modifierIndex < modifierCount) {
				object battleModifier = battleModifiers.__get(modifierIndex);
				++modifierIndex;
				object modification = haxe.lang.Runtime.getField(battleModifier, "modification", 363072348, true);
				// The kind is the first reflected field of the modification object, and the value
				// under that same field carries the data.
				switch(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(modification).__get(0))) {
				case "attackEffect":
					{
						// The attack effect is a slot-skill item carrying a skill id and a level,
						// converted the same way as a hero's skill slot.
						evtedor.battle.HeroSkillState attack = BattleConverter.convertSlotSkill(haxe.lang.Runtime.getField(modification, "attackEffect", 1924845689, true), context, "attack");
						mods.attack.push(attack);
						break;
					}
				
				case "defenseAbility":
					{
						mods.defenseAbilities.push(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(modification, "defenseAbility", 146231306, true)));
						break;
					}
				
				case "defenseAbilitySetBonus":
					{
						// A set bonus expands into the ability ids returned by the heroAbilities
						// module; each one is stored as a string next to the single defenseAbility
						// entries.
						haxe.root.Array addedAbilities = context.modules.heroAbilities.getAbilitySetEfects(haxe.lang.Runtime.getField(modification, "defenseAbilitySetBonus", 1691547079, true));
						int abilityIndex = 0;
						int abilityCount = addedAbilities.length;
						while(abilityIndex < abilityCount) {
							object addedAbility = addedAbilities.__get(abilityIndex);
							++abilityIndex;
							mods.defenseAbilities.push(haxe.lang.Runtime.toString(addedAbility));
						}
						break;
					}
				
				case "defenseEffect":
					{
						evtedor.battle.HeroSkillState defense = BattleConverter.convertSlotSkill(haxe.lang.Runtime.getField(modification, "defenseEffect", 944461873, true), context, "attack");
						mods.defense.push(defense);
						break;
					}
				
				default:
					{
						break;
					}
				
				}
			}
			return mods;
		}
		/// <summary>
		/// Calls cb once for each owner hero standing on the current map whose mapItemId resolves
		/// to an entry in mapItems. The arguments are the hero id, the hero record and the map item
		/// cast to a hero place. Heroes on other maps, or without a mapItemId, or whose item is
		/// missing, are skipped silently.
		/// </summary>
		public static void getStateHeroes(Context context, object mapItems, haxe.lang.Function cb) {
			object map = haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
			// The current map id is required, because heroes are matched against it. A missing map
			// record or id throws.
			string currentMapId = map != null ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(map, "id", 23515, true)) : null;
			string mapId = null;
			if(currentMapId != null) {
				mapId = currentMapId;
			} else {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:311: characters 24-58)"));
			}
			object owner = haxe.lang.Runtime.getField(context.storage.data, "owner", 947296307, true);
			object ownerHeroes = owner != null ? haxe.lang.Runtime.getField(owner, "heroes", 138740456, true) : null;
			// If the owner has no heroes record, the callback is simply never invoked.
			if(ownerHeroes != null) {
				int heroIndex = 0;
				haxe.root.Array heroIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(ownerHeroes);
				while(heroIndex < heroIds.length) {
					string heroId = haxe.lang.Runtime.toString(heroIds.__get(heroIndex));
					++heroIndex;
					object hero = haxe.root.Reflect.@field(ownerHeroes, heroId);
					string heroMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "mapId", 52439447, true));
					if(heroMapId != null && heroMapId == mapId) {
						object mapItemId = haxe.lang.Runtime.getField(hero, "mapItemId", 1810434954, true);
						if(mapItemId != null) {
							// mapItemId is converted to int and then back to a string to form the
							// key into mapItems; for example, 42 becomes the key "42".
							string key = haxe.root.Std.@string((object)haxe.lang.Runtime.toInt(mapItemId));
							object mapItem = haxe.root.Reflect.@field(mapItems, key);
							if(mapItem != null) {
								cb.__hx_invoke3_o(0.0, heroId, 0.0, hero, 0.0, CastTools.to_HeroPlace(mapItem));
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Converts each of the player's actions at its stored level into an ActionDef keyed by
		/// action id. deployMark and retreat are then added at level 0 when the player has no
		/// record for them, so both are present in every result.
		/// </summary>
		public static haxe.ds.StringMap convertActionDefs(object actions, object actionDefs) {
			haxe.ds.StringMap res = new haxe.ds.StringMap();
			int actionIndex = 0;
			haxe.root.Array actionIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(actions);
			while(actionIndex < actionIds.length) {
				string id = haxe.lang.Runtime.toString(actionIds.__get(actionIndex));
				++actionIndex;
				// The raw def is looked up by the same id in actionDefs, and the level comes from
				// the player's action record.
				res.@set(id, (object)BattleConverter.convertActionDef(haxe.root.Reflect.@field(actionDefs, id), (int)haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(actions, id), "level", 1919096196, true)));
			}
			string key = "deployMark";
			if(!res.exists(key)) {
				// These fallbacks read the deployMark and retreat defs directly from actionDefs.
				res.@set(key, (object)BattleConverter.convertActionDef(haxe.lang.Runtime.getField(actionDefs, "deployMark", 666759636, false), 0));
			}
			string key1 = "retreat";
			if(!res.exists(key1)) {
				res.@set(key1, (object)BattleConverter.convertActionDef(haxe.lang.Runtime.getField(actionDefs, "retreat", 2092755271, false), 0));
			}
			return res;
		}
		/// <summary>
		/// Builds one ActionDef, holding the shared fields plus a levels map that contains at most
		/// the single requested level.
		/// </summary>
		public static evtedor.battle.ActionDef convertActionDef(object def, int level) {
			evtedor.battle.ActionDef action = new evtedor.battle.ActionDef();
			// The int cast binds before the multiplication, so the def value is truncated first
			// and then scaled: cost 5 gives 500, and cost 2.5 gives 200. costInc follows the same
			// pattern.
			action.cost = (int)haxe.lang.Runtime.getField_f(def, "cost", 1103412813, true) * 100;
			action.costInc = (int)haxe.lang.Runtime.getField_f(def, "costInc", 2053321873, true) * 100;
			action.delay = (int)haxe.lang.Runtime.getField_f(def, "delay", 1462163331, true);
			action.spread = (int)haxe.lang.Runtime.getField_f(def, "spread", 1133691507, true);
			action.period = (int)haxe.lang.Runtime.getField_f(def, "period", 991650049, true);
			string unit = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(def, "unit", 1302973060, true));
			// unit, moveSpeedup and shotSpeedup are written only when present, so absent values
			// keep the ActionDef defaults.
			if(unit != null) {
				action.unit = unit;
			}
			object moveSpeedup = haxe.lang.Runtime.getField(def, "moveSpeedup", 958424721, true);
			if(moveSpeedup != null) {
				action.moveSpeedup = haxe.lang.Runtime.toInt(moveSpeedup);
			}
			object shotSpeedup = haxe.lang.Runtime.getField(def, "shotSpeedup", 296252360, true);
			if(shotSpeedup != null) {
				action.shotSpeedup = haxe.lang.Runtime.toInt(shotSpeedup);
			}
			haxe.root.Array levels = (haxe.root.Array)haxe.lang.Runtime.getField(def, "levels", 609205871, true);
			// A level entry is created only when the def has a levels array long enough for the
			// requested index. Otherwise action.levels stays unset.
			if(levels != null && level < levels.length) {
				// The new level object receives duration, damage, count, range and, when present,
				// cooldown from levels[level]. Range is truncated to int, then multiplied by 8 and
				// integer-divided by 100, so range 150 becomes 1200 / 100 = 12.
				action.levels = new haxe.ds.IntMap();
				((haxe.ds.IntMap)(object)action.levels).@set(level, (object)new evtedor.battle.ActionLevelDef());
				((evtedor.battle.ActionLevelDef)((haxe.ds.IntMap)(object)action.levels).@get(level)).duration = (int)haxe.lang.Runtime.getField_f(levels.__get(level), "duration", 344854356, true);
				((evtedor.battle.ActionLevelDef)((haxe.ds.IntMap)(object)action.levels).@get(level)).damage = (int)haxe.lang.Runtime.getField_f(levels.__get(level), "damage", 501518447, true);
				// A missing count gives 0 rather than leaving the field unset.
				object count = haxe.lang.Runtime.getField(levels.__get(level), "count", 1248019663, true);
				((evtedor.battle.ActionLevelDef)((haxe.ds.IntMap)(object)action.levels).@get(level)).count = count != null ? haxe.lang.Runtime.toInt(count) : 0;
				((evtedor.battle.ActionLevelDef)((haxe.ds.IntMap)(object)action.levels).@get(level)).range = (int)haxe.lang.Runtime.getField_f(levels.__get(level), "range", 1679795645, true) * 8 / 100;
				object cooldown = haxe.lang.Runtime.getField(levels.__get(level), "cooldown", 2040679339, true);
				if(cooldown != null) {
					((evtedor.battle.ActionLevelDef)((haxe.ds.IntMap)(object)action.levels).@get(level)).cooldown = haxe.lang.Runtime.toInt(cooldown);
				}
			}
			return action;
		}
		/// <summary>
		/// Returns a map with one MapDef keyed by location, built from defs.locations[location] and
		/// the deploy def named by its deployType. Both defs are required.
		/// </summary>
		public static haxe.ds.StringMap convertMapDefs(Context context, string location) {
			object location1 = context.defs._get(new haxe.root.Array(new object[]{"locations", location}));
			if(location1 == null) {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:390: characters 22-66)"));
			}
			object deployType = context.defs._get(new haxe.root.Array(new object[]{"deploy", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(location1, "deployType", 745579649, true))}));
			if(deployType == null) {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:391: characters 22-72)"));
			}
			haxe.ds.StringMap maps = new haxe.ds.StringMap();
			evtedor.battle.MapDef map = new evtedor.battle.MapDef();
			// The deploy def's defaultType becomes the map's deploy transport, and its unit table
			// decides which units deploy themselves (see getSelfdeployedUnits).
			map.deployTransport = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(deployType, "defaultType", 516418587, true));
			map.selfdeployed = BattleConverter.getSelfdeployedUnits(deployType);
			map.contour = BattleConverter.convertContourDef((haxe.root.Array)haxe.lang.Runtime.getField(location1, "battleContour", 424616834, true));
			// Wasteland is always built from an empty list, so it is an empty ContourDef array.
			map.wasteland = BattleConverter.convertContourDefList(new haxe.root.Array(new object[]{}));
			// deploy is a list of contours, each of them a list of x/y vertices, while
			// battleContour is a single vertex list.
			map.deploy = BattleConverter.convertContourDefList((haxe.root.Array)haxe.lang.Runtime.getField(location1, "deploy", 1837295143, true));
			map.terrainType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(location1, "terrainType", 1966229775, true));
			map.prefab = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(location1, "prefabId", 1744026495, true));
			map.ambient = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(location1, "ambientPrefabId", 1361110967, true));
			maps.@set(location, (object)map);
			return maps;
		}
		/// <summary>
		/// Builds one MapObjectDef per distinct map item defId, holding the levels of the items
		/// present. Items of that def that expired are left out, and so are defs whose battle type
		/// is None.
		/// </summary>
		public static haxe.ds.StringMap convertItemDefs(double time, object mapItems, object mapItemDefs) {
			haxe.ds.StringMap res = new haxe.ds.StringMap();
			int itemIndex = 0;
			haxe.root.Array itemIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(mapItems);
			while(itemIndex < itemIds.length) {
				object mapItem = haxe.root.Reflect.@field(mapItems, haxe.lang.Runtime.toString(itemIds.__get(itemIndex)));
				++itemIndex;
				object mapItemDef = haxe.root.Reflect.@field(mapItemDefs, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)));
				// An item is dropped only when its def has an expireDuration and it is either in
				// state expired or still idle with time at or past its endTime. For example, an
				// idle item with endTime 1000 is dropped at time 1000 but kept at time 999.
				if(haxe.lang.Runtime.getField(mapItemDef, "expireDuration", 1748911699, true) != null && (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(mapItem, "state", 67859985, true), "stateId", 912399436, true)) == "expired" || haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(mapItem, "state", 67859985, true), "stateId", 912399436, true)) == "idle" && time >= haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(mapItem, "state", 67859985, true), "endTime", 790726024, true))) {
					continue;
				}
				// The item's level decides how many levels convertLevels builds, from 0 up to that
				// level.
				evtedor.battle.MapObjectDef converted = BattleConverter.convertMapItemDef(mapItemDef, (int)haxe.lang.Runtime.getField_f(mapItem, "level", 1919096196, true));
				if(converted == null) {
					continue;
				}
				// The result is keyed by defId, not by item id. A second item with the same def
				// merges its levels into the first entry, and the second entry's other fields are
				// discarded.
				if(res.exists(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)))) {
					BattleConverter.mergeMapItems((evtedor.battle.MapObjectDef)res.@get(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true))), converted);
				} else {
					res.@set(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)), (object)converted);
				}
			}
			return res;
		}
		/// <summary>
		/// Copies every level of mapItem2 into mapItem1, replacing any level key that both share.
		/// Only the levels map of mapItem1 changes.
		/// </summary>
		public static void mergeMapItems(evtedor.battle.MapObjectDef mapItem1, evtedor.battle.MapObjectDef mapItem2) {
			object levelsIter = new haxe.ds._IntMap.IntMapKeyIterator((haxe.ds.IntMap)(object)mapItem2.levels);
			while(haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(levelsIter, "hasNext", 407283053, (object[])null))) {
				int level = haxe.lang.Runtime.toInt(haxe.lang.Runtime.callField(levelsIter, "next", 1224901875, (object[])null));
				((haxe.ds.IntMap)(object)mapItem1.levels).@set(level, (object)(evtedor.battle.MapObjectLevelDef)((haxe.ds.IntMap)(object)mapItem2.levels).@get(level));
			}
		}
		/// <summary>
		/// Builds UnitDefs keyed by unit id for everything the attacker can field: squad units at
		/// the player's levels, the units they spawn, units deployed by actions at the action
		/// level, and militia units at the militia level. Unit mutators owned by the player are
		/// grouped by target unit and applied to each conversion.
		/// </summary>
		public static haxe.ds.StringMap convertUnitDefs(object squads, object units, object actions, object unitDefs, object actionDefs, Context context) {
			haxe.ds.StringMap res = new haxe.ds.StringMap();
			haxe.ds.StringMap mutatorsByUnit = new haxe.ds.StringMap();
			object self = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			object unitMutators = self != null ? haxe.lang.Runtime.getField(self, "unitMutators", 499058165, true) : null;
			if(unitMutators != null) {
				int mutatorIndex = 0;
				// Mutator ids come from self.unitMutators, and each one must have a def under
				// unitMutators, otherwise the conversion throws. Several mutators for the same
				// unit are kept in owning order.
				haxe.root.Array mutatorIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(unitMutators);
				while(mutatorIndex < mutatorIds.length) {
					string mutatorId = haxe.lang.Runtime.toString(mutatorIds.__get(mutatorIndex));
					++mutatorIndex;
					object mutatorDef = context.defs._get(new haxe.root.Array(new object[]{"unitMutators", mutatorId}));
					if(mutatorDef == null) {
						throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:449: characters 34-82)"));
					}
					string key = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mutatorDef, "unitId", 1670689663, true));
					haxe.root.Array value = (haxe.root.Array)mutatorsByUnit.@get(key);
					if(value == null) {
						mutatorsByUnit.@set(key, (object)new haxe.root.Array(new object[]{mutatorDef}));
					} else {
						value.push(mutatorDef);
					}
				}
			}
			int squadIndex = 0;
			haxe.root.Array squadIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
			while(squadIndex < squadIds.length) {
				string squadId = haxe.lang.Runtime.toString(squadIds.__get(squadIndex));
				++squadIndex;
				// Squads without units, such as hero-only squads, are skipped. The null check that
				// follows can therefore never be the reason for skipping a squad.
				if(haxe.lang.Runtime.getField(haxe.root.Reflect.@field(squads, squadId), "units", 652700015, true) == null) {
					continue;
				}
				object squadUnit = haxe.lang.Runtime.getField(haxe.root.Reflect.@field(squads, squadId), "units", 652700015, true);
				if(squadUnit == null) {
					throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:463: characters 26-54)"));
				}
				string unitId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadUnit, "defId", 1461859584, true));
				// A squad unit missing from unitDefs aborts the conversion, with the unit id
				// appended to the message. This is how units outside the allowed set are rejected.
				if(!haxe.root.Reflect.hasField(unitDefs, unitId)) {
					throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("Попытка пойти в бой с запрещенным типом юнитов! ", unitId));
				}
				// The level comes from the player's units record, and a unit the player has no
				// record for uses level 0.
				int level = haxe.root.Reflect.hasField(units, unitId) ? (int)haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(units, unitId), "level", 1919096196, true) : 0;
				object unitDef = haxe.root.Reflect.@field(unitDefs, unitId);
				// Passing null as the existing def builds a fresh UnitDef, so a later squad with
				// the same unit replaces the earlier entry rather than adding a level to it.
				res.@set(unitId, (object)BattleConverter.convertUnitDef(unitDef, level, (haxe.root.Array)mutatorsByUnit.@get(unitId), null));
				// The spawned-unit lists are read from the unit def at the squad's level. Each
				// child unit and each on-death unit is converted at the player's own level for it,
				// or at 0.
				object spawnedUnits = haxe.lang.Runtime.getField(((haxe.root.Array)haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)).__get(level), "spawnedUnits", 103167925, true);
				if(spawnedUnits != null) {
					int spawnIndex = 0;
					haxe.root.Array spawnedUnitIds = haxe.root.Reflect.fields(haxe.lang.Runtime.getField(spawnedUnits, "units", 652700015, true));
					while(spawnIndex < spawnedUnitIds.length) {
						string spawnedUnitId = haxe.lang.Runtime.toString(spawnedUnitIds.__get(spawnIndex));
						++spawnIndex;
						int level1 = haxe.root.Reflect.hasField(units, spawnedUnitId) ? (int)haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(units, spawnedUnitId), "level", 1919096196, true) : 0;
						res.@set(spawnedUnitId, (object)BattleConverter.convertUnitDef(haxe.root.Reflect.@field(unitDefs, spawnedUnitId), level1, (haxe.root.Array)mutatorsByUnit.@get(spawnedUnitId), null));
					}
					object onDeathUnits = haxe.lang.Runtime.getField(spawnedUnits, "onDeathUnits", 27414426, true);
					if(onDeathUnits != null) {
						int deathIndex = 0;
						haxe.root.Array deathUnitIds = haxe.root.Reflect.fields(onDeathUnits);
						while(deathIndex < deathUnitIds.length) {
							string spawnedUnitId1 = haxe.lang.Runtime.toString(deathUnitIds.__get(deathIndex));
							++deathIndex;
							int level2 = haxe.root.Reflect.hasField(units, spawnedUnitId1) ? (int)haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(units, spawnedUnitId1), "level", 1919096196, true) : 0;
							res.@set(spawnedUnitId1, (object)BattleConverter.convertUnitDef(haxe.root.Reflect.@field(unitDefs, spawnedUnitId1), level2, (haxe.root.Array)mutatorsByUnit.@get(spawnedUnitId1), null));
						}
					}
				}
			}
			// Action units are converted at the action's level and merged into any def already
			// built for that unit. A unit used both in a squad at level 3 and by an action at
			// level 1 therefore ends up with both levels.
			int actionIndex = 0;
			haxe.root.Array actionIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(actions);
			while(actionIndex < actionIds.length) {
				string actionId = haxe.lang.Runtime.toString(actionIds.__get(actionIndex));
				++actionIndex;
				object actionDef = haxe.root.Reflect.@field(actionDefs, actionId);
				int level = (int)haxe.lang.Runtime.getField_f(haxe.root.Reflect.@field(actions, actionId), "level", 1919096196, true);
				string actionUnit = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(actionDef, "unit", 1302973060, true));
				if(actionUnit != null) {
					res.@set(actionUnit, (object)BattleConverter.convertUnitDef(haxe.root.Reflect.@field(unitDefs, actionUnit), level, (haxe.root.Array)mutatorsByUnit.@get(actionUnit), (evtedor.battle.UnitDef)res.@get(actionUnit)));
				}
			}
			// Militia units from heroAbilityEffects are merged the same way, at the militia's
			// unitLevel.
			object effects = context.defs._get(new haxe.root.Array(new object[]{"heroAbilityEffects"}));
			int effectIndex = 0;
			haxe.root.Array effectTypes = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(effects);
			while(effectIndex < effectTypes.length) {
				string effectType = haxe.lang.Runtime.toString(effectTypes.__get(effectIndex));
				++effectIndex;
				object effect = haxe.lang.Runtime.getField(haxe.root.Reflect.@field(effects, effectType), "effect", 1621318289, true);
				if(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(effect).__get(0)) == "militia") {
					object squadHero = haxe.lang.Runtime.getField(effect, "militia", 623043091, true);
					res.@set(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadHero, "unitId", 1670689663, true)), (object)BattleConverter.convertUnitDef(haxe.root.Reflect.@field(unitDefs, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadHero, "unitId", 1670689663, true))), (int)haxe.lang.Runtime.getField_f(squadHero, "unitLevel", 1900420192, true), (haxe.root.Array)mutatorsByUnit.@get(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadHero, "unitId", 1670689663, true))), (evtedor.battle.UnitDef)res.@get(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadHero, "unitId", 1670689663, true)))));
				}
			}
			return res;
		}
		/// <summary>
		/// Converts a unit def into a battle UnitDef or adds a level to an existing one. With a
		/// null unit it first fills base stats, heal conditions, visuals and spawn settings. It
		/// then adds unitLevel if the levels map lacks it, and it finally rebuilds the ability
		/// effect list from the def and the mutators.
		/// </summary>
		public static evtedor.battle.UnitDef convertUnitDef(object unitDef, int unitLevel, haxe.root.Array mutators, evtedor.battle.UnitDef unit) {
			if(unit == null) {
				unit = new evtedor.battle.UnitDef();
				BattleConverter.setBaseUnitData(unitDef, unit);
				object healConditions = haxe.lang.Runtime.getField(unitDef, "healConditions", 178433472, true);
				unit.healConditions = BattleConverter.convertUnitHealConditions(healConditions != null ? healConditions : null);
				unit.levels = new haxe.ds.IntMap();
				unit.replayIconId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(unitDef, "smallIcon", 1827435488, true));
				unit.prefab = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(unitDef, "battlePrefabId", 1042166999, true));
				object spawnProps = haxe.lang.Runtime.getField(unitDef, "spawnUnits", 1627374900, true);
				if(spawnProps != null) {
					int armorReduction = (int)haxe.lang.Runtime.getField_f(spawnProps, "armorReduction", 1233553588, true);
					int prepareTime = (int)haxe.lang.Runtime.getField_f(spawnProps, "prepareTime", 2003327284, true);
					int countdown = (int)haxe.lang.Runtime.getField_f(spawnProps, "countdown", 1773490353, true);
					object spawnCordsOffsets = haxe.lang.Runtime.getField(spawnProps, "spawnCordsOffsets", 1452840838, true);
					// The offset converter is a single cached closure instance, created on first
					// use and reused afterwards.
					BattleConverter_convertUnitDef_527__Fun convertOffset = BattleConverter_convertUnitDef_527__Fun.__hx_current != null ? BattleConverter_convertUnitDef_527__Fun.__hx_current : (BattleConverter_convertUnitDef_527__Fun.__hx_current = new BattleConverter_convertUnitDef_527__Fun());
					// The spawnCordsOffsets collection is mapped through that converter into an
					// array for SpawnDefs.
					unit.unitsSpawnStats = new evtedor.battle.SpawnDefs(armorReduction, prepareTime, countdown, haxe.root.Lambda.array(haxe.root.Lambda.map(spawnCordsOffsets, convertOffset)));
				}
				// Mutators can only replace the icon and prefab. Because they are applied in
				// order, the last mutator that sets a value wins.
				if(mutators != null) {
					int mutatorIndex = 0;
					while(mutatorIndex < mutators.length) {
						object mutator = mutators.__get(mutatorIndex);
						++mutatorIndex;
						string smallIcon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mutator, "smallIcon", 1827435488, true));
						if(smallIcon != null) {
							unit.replayIconId = smallIcon;
						}
						string battlePrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mutator, "battlePrefabId", 1042166999, true));
						if(battlePrefabId != null) {
							unit.prefab = battlePrefabId;
						}
					}
				}
			}
			// A level that is already present is left untouched, so repeating a call for the same
			// unit and level does not recompute its stats or reapply mutators.
			if(!((haxe.ds.IntMap)(object)unit.levels).exists(unitLevel)) {
				// levels is indexed directly by unitLevel, with no bounds check here.
				object level = ((haxe.root.Array)haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)).__get(unitLevel);
				evtedor.battle.UnitLevelDef levelData = new evtedor.battle.UnitLevelDef();
				levelData.health = (int)haxe.lang.Runtime.getField_f(level, "health", 2097555612, true);
				levelData.damage = (int)haxe.lang.Runtime.getField_f(level, "damage", 501518447, true);
				object heal = haxe.lang.Runtime.getField(level, "heal", 1158359336, true);
				// heal and hitHeal default to 0 when the level omits them.
				levelData.heal = heal != null ? haxe.lang.Runtime.toInt(heal) : 0;
				object hitHeal = haxe.lang.Runtime.getField(level, "hitHeal", 1519436059, true);
				levelData.hitHeal = hitHeal != null ? haxe.lang.Runtime.toInt(hitHeal) : 0;
				object explodeOnDeath = haxe.lang.Runtime.getField(level, "explodeOnDeath", 878528436, true);
				// The death explosion fields are set only when explodeOnDeath exists; otherwise
				// they keep the UnitLevelDef defaults.
				if(explodeOnDeath != null) {
					levelData.deathExplosionRange = (int)haxe.lang.Runtime.getField_f(explodeOnDeath, "range", 1679795645, true);
					levelData.deathExplosionDamage = (int)haxe.lang.Runtime.getField_f(explodeOnDeath, "damage", 501518447, true);
					levelData.deathExplosionFriendyFire = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(explodeOnDeath, "friendlyFire", 130457025, true));
				}
				object spawnedUnits = haxe.lang.Runtime.getField(level, "spawnedUnits", 103167925, true);
				if(spawnedUnits != null) {
					// Active spawns are listed as unit id and count. onDeathSpawns stays null, not
					// empty, when the level has no onDeathUnits.
					haxe.root.Array activeSpawns = new haxe.root.Array();
					haxe.root.Array onDeathSpawns = null;
					int spawnIndex = 0;
					haxe.root.Array spawnIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(spawnedUnits, "units", 652700015, true));
					while(spawnIndex < spawnIds.length) {
						string id = haxe.lang.Runtime.toString(spawnIds.__get(spawnIndex));
						++spawnIndex;
						activeSpawns.push(new evtedor.battle.SpawnedUnitDef(id, haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(haxe.lang.Runtime.getField(spawnedUnits, "units", 652700015, true), id))));
					}
					object deathSpawns = haxe.lang.Runtime.getField(spawnedUnits, "onDeathUnits", 27414426, true);
					if(deathSpawns != null) {
						onDeathSpawns = new haxe.root.Array();
						int deathIndex = 0;
						haxe.root.Array deathIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(deathSpawns);
						while(deathIndex < deathIds.length) {
							string id = haxe.lang.Runtime.toString(deathIds.__get(deathIndex));
							++deathIndex;
							onDeathSpawns.push(new evtedor.battle.SpawnedUnitDef(id, haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(deathSpawns, id))));
						}
					}
					levelData.spawnedUnitsDef = new evtedor.battle.SpawnedUnitsDef(activeSpawns, onDeathSpawns, (int)haxe.lang.Runtime.getField_f(spawnedUnits, "spawnDelta", 289358781, true), (int)haxe.lang.Runtime.getField_f(spawnedUnits, "spawnCount", 75210900, true), (int)haxe.lang.Runtime.getField_f(spawnedUnits, "deathsCount", 1240146320, true));
				}
				// A mutator overrides a level only when its own levels array has an entry at
				// unitLevel, and only for the fields that entry provides. For example, a mutator
				// whose level 2 entry holds only health 900 changes health and keeps the base
				// damage.
				if(mutators != null) {
					int mutatorIndex = 0;
					while(mutatorIndex < mutators.length) {
						object mutator = mutators.__get(mutatorIndex);
						++mutatorIndex;
						haxe.root.Array mutatedLevels = (haxe.root.Array)haxe.lang.Runtime.getField(mutator, "levels", 609205871, true);
						if(mutatedLevels != null && unitLevel < mutatedLevels.length) {
							object data = mutatedLevels.__get(unitLevel);
							object health = haxe.lang.Runtime.getField(data, "health", 2097555612, true);
							if(health != null) {
								levelData.health = haxe.lang.Runtime.toInt(health);
							}
							object damage = haxe.lang.Runtime.getField(data, "damage", 501518447, true);
							if(damage != null) {
								levelData.damage = haxe.lang.Runtime.toInt(damage);
							}
							object mutatedHitHeal = haxe.lang.Runtime.getField(data, "hitHeal", 1519436059, true);
							if(mutatedHitHeal != null) {
								levelData.hitHeal = haxe.lang.Runtime.toInt(mutatedHitHeal);
							}
							object mutatedHeal = haxe.lang.Runtime.getField(data, "heal", 1158359336, true);
							if(mutatedHeal != null) {
								levelData.heal = haxe.lang.Runtime.toInt(mutatedHeal);
							}
							object mutatedExplodeOnDeath = haxe.lang.Runtime.getField(data, "explodeOnDeath", 878528436, true);
							if(mutatedExplodeOnDeath != null) {
								levelData.deathExplosionRange = (int)haxe.lang.Runtime.getField_f(mutatedExplodeOnDeath, "range", 1679795645, true);
								levelData.deathExplosionDamage = (int)haxe.lang.Runtime.getField_f(mutatedExplodeOnDeath, "damage", 501518447, true);
								levelData.deathExplosionFriendyFire = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(mutatedExplodeOnDeath, "friendlyFire", 130457025, true));
							}
						}
					}
				}
				((haxe.ds.IntMap)(object)unit.levels).@set(unitLevel, (object)levelData);
			}
			// Ability effects are re-copied from the def on each call, and then each mutator's
			// abilities are appended. When the def has none, the first mutator's list is copied
			// instead.
			haxe.root.Array abilities = (haxe.root.Array)haxe.lang.Runtime.getField(unitDef, "abilityEffects", 1159304248, true);
			if(abilities != null) {
				unit.abilityEffects = (haxe.root.Array)evtedor.core.CopyObject.copyObjectDynamic(abilities);
			}
			if(mutators != null) {
				int mutatorIndex = 0;
				while(mutatorIndex < mutators.length) {
					object mutator = mutators.__get(mutatorIndex);
					++mutatorIndex;
					haxe.root.Array mutatorAbilities = (haxe.root.Array)haxe.lang.Runtime.getField(mutator, "abilityEffects", 1159304248, true);
					if(mutatorAbilities != null) {
						if(unit.abilityEffects == null) {
							unit.abilityEffects = (haxe.root.Array)evtedor.core.CopyObject.copyObjectDynamic(mutatorAbilities);
						} else {
							int abilityIndex = 0;
							while(abilityIndex < mutatorAbilities.length) {
								object ability = mutatorAbilities.__get(abilityIndex);
								++abilityIndex;
								unit.abilityEffects.push(haxe.lang.Runtime.toString(ability));
							}
						}
					}
				}
			}
			return unit;
		}
		/// <summary>
		/// Fills the level-independent stats shared by units and heroes. Optional numeric fields
		/// default to 0, the missing friendlyFire flag reads as false, and the target search,
		/// target update and priority fields are written only when present, so absent ones keep the
		/// UnitDef defaults.
		/// </summary>
		public static void setBaseUnitData(object unitDef, evtedor.battle.UnitDef unit) {
			unit.battleType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(unitDef, "battleType", 1517674514, true));
			unit.cellSize = (int)haxe.lang.Runtime.getField_f(unitDef, "cellSize", 460875651, true);
			unit.speed = (int)haxe.lang.Runtime.getField_f(unitDef, "moveSpeed", 1060136630, true);
			// attackRange is stored as rangeMin, and attackRangeMax as rangeMax.
			unit.rangeMin = (int)haxe.lang.Runtime.getField_f(unitDef, "attackRange", 198141141, true);
			object attackRangeMax = haxe.lang.Runtime.getField(unitDef, "attackRangeMax", 636244175, true);
			unit.rangeMax = attackRangeMax != null ? haxe.lang.Runtime.toInt(attackRangeMax) : 0;
			object aggroRange = haxe.lang.Runtime.getField(unitDef, "aggroRange", 471702047, true);
			unit.aggroRange = aggroRange != null ? haxe.lang.Runtime.toInt(aggroRange) : 0;
			object deployCost = haxe.lang.Runtime.getField(unitDef, "deployCost", 556560404, true);
			unit.deployCost = deployCost != null ? haxe.lang.Runtime.toInt(deployCost) : 0;
			unit.period = (int)haxe.lang.Runtime.getField_f(unitDef, "attackTime", 119764981, true);
			unit.shotDelay = (int)haxe.lang.Runtime.getField_f(unitDef, "shotDelay", 1383671849, true);
			object projectileSpeed = haxe.lang.Runtime.getField(unitDef, "projectileSpeed", 407925982, true);
			unit.projectileSpeed = projectileSpeed != null ? haxe.lang.Runtime.toInt(projectileSpeed) : 0;
			object damageRange = haxe.lang.Runtime.getField(unitDef, "damageRange", 1148949198, true);
			unit.damageRange = damageRange != null ? haxe.lang.Runtime.toInt(damageRange) : 0;
			object damageDist = haxe.lang.Runtime.getField(unitDef, "damageDist", 707364725, true);
			unit.damageDist = damageDist != null ? haxe.lang.Runtime.toInt(damageDist) : 0;
			object damageAngle = haxe.lang.Runtime.getField(unitDef, "damageAngle", 54407396, true);
			unit.damageAngle = damageAngle != null ? haxe.lang.Runtime.toInt(damageAngle) : 0;
			object healRangeValue = haxe.lang.Runtime.getField(unitDef, "healRange", 712227701, true);
			// The heal range is scaled by 8/100 in integer arithmetic and then stored squared; for
			// example, healRange 250 gives 250 * 8 / 100 = 20 and healRangeSq 400.
			int healRange = (healRangeValue != null ? haxe.lang.Runtime.toInt(healRangeValue) : 0) * 8 / 100;
			unit.healRangeSq = healRange * healRange;
			object burst = haxe.lang.Runtime.getField(unitDef, "burst", 988919200, true);
			unit.burstLength = burst != null ? haxe.lang.Runtime.toInt(burst) : 0;
			object burstReload = haxe.lang.Runtime.getField(unitDef, "burstReload", 1753576729, true);
			unit.burstReload = burstReload != null ? haxe.lang.Runtime.toInt(burstReload) : 0;
			object spread = haxe.lang.Runtime.getField(unitDef, "spread", 1133691507, true);
			unit.spread = spread != null ? haxe.lang.Runtime.toInt(spread) : 0;
			object friendlyFire = haxe.lang.Runtime.getField(unitDef, "friendlyFire", 130457025, true);
			unit.friendlyFire = friendlyFire != null && haxe.lang.Runtime.toBool(friendlyFire);
			object targetSearchPeriod = haxe.lang.Runtime.getField(unitDef, "targetSearchPeriod", 1768449914, true);
			if(targetSearchPeriod != null) {
				unit.targetSearchPeriod = haxe.lang.Runtime.toInt(targetSearchPeriod);
			}
			object targetUpdatePeriod = haxe.lang.Runtime.getField(unitDef, "targetUpdatePeriod", 82214107, true);
			if(targetUpdatePeriod != null) {
				unit.targetUpdatePeriod = haxe.lang.Runtime.toInt(targetUpdatePeriod);
			}
			object priority = haxe.lang.Runtime.getField(unitDef, "priority", 993950564, true);
			if(priority != null) {
				unit.priority = haxe.lang.Runtime.toInt(priority);
			}
		}
		/// <summary>
		/// Turns a heal-condition table into a map of condition id to value divided by 100, so 50
		/// becomes 0.5. A null table gives an empty map.
		/// </summary>
		public static haxe.ds.StringMap convertUnitHealConditions(object conditions) {
			haxe.ds.StringMap res = new haxe.ds.StringMap();
			if(conditions == null) {
				return res;
			}
			int conditionIndex = 0;
			haxe.root.Array conditionIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(conditions);
			while(conditionIndex < conditionIds.length) {
				string condition = haxe.lang.Runtime.toString(conditionIds.__get(conditionIndex));
				++conditionIndex;
				res.@set(condition, (object)(haxe.lang.Runtime.toDouble(haxe.root.Reflect.@field(conditions, condition)) / 100.0));
			}
			return res;
		}
		/// <summary>
		/// Builds hero UnitDefs keyed by hero def id: first for each attacking squad's hero, looked
		/// up in attackHeroes by hero id, then for the defending heroes reached through the
		/// callback given to getDefenseHeroes. Two squads with heroes of the same def share one
		/// entry.
		/// </summary>
		public static haxe.ds.StringMap convertHeroDefs(object squads, object mapItems, object heroDefs, object attackHeroes, haxe.lang.Function getDefenseHeroes) {
			haxe.ds.StringMap res = new haxe.ds.StringMap();
			int squadIndex = 0;
			haxe.root.Array squadIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
			while(squadIndex < squadIds.length) {
				string squadId = haxe.lang.Runtime.toString(squadIds.__get(squadIndex));
				++squadIndex;
				if(haxe.lang.Runtime.getField(haxe.root.Reflect.@field(squads, squadId), "heroId", 138734197, true) == null) {
					continue;
				}
				object heroId = haxe.lang.Runtime.getField(haxe.root.Reflect.@field(squads, squadId), "heroId", 138734197, true);
				int attackHeroId = 0;
				if(heroId != null) {
					attackHeroId = haxe.lang.Runtime.toInt(heroId);
				} else {
					throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:647: characters 26-55)"));
				}
				// attackHeroes is keyed by the hero id in string form, so the numeric heroId is
				// converted back to a string for the lookup.
				string heroDefId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.root.Reflect.@field(attackHeroes, haxe.root.Std.@string((object)attackHeroId)), "defId", 1461859584, true));
				evtedor.battle.UnitDef heroDef = BattleConverter.convertHeroDef(haxe.root.Reflect.@field(heroDefs, heroDefId));
				res.@set(heroDefId, (object)heroDef);
			}
			// The callback captures heroDefs and res, so the defending heroes are added to the
			// same map before it is returned.
			getDefenseHeroes.__hx_invoke1_o(0.0, new BattleConverter_convertHeroDefs_652__Fun(heroDefs, res));
			return res;
		}
		/// <summary>
		/// Converts a hero def into a UnitDef marked as a hero, reusing setBaseUnitData for the
		/// shared combat stats.
		/// </summary>
		public static evtedor.battle.UnitDef convertHeroDef(object heroDef) {
			evtedor.battle.UnitDef def = new evtedor.battle.UnitDef();
			BattleConverter.setBaseUnitData(heroDef, def);
			def.prefab = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(heroDef, "prefabId", 1744026495, true));
			object squadSpeedPercent = haxe.lang.Runtime.getField(heroDef, "squadSpeedPercent", 1082569688, true);
			// The squad speed percent is scaled by 100 and truncated, so 0.5 becomes 50, and a
			// missing value gives 0.
			def.squadSpeed = (int)((squadSpeedPercent != null ? haxe.lang.Runtime.toDouble(squadSpeedPercent) : 0.0) * 100.0);
			def.isHero = true;
			object stunRemoveWeight = haxe.lang.Runtime.getField(heroDef, "stunRemoveWeight", 662322486, true);
			// A missing stunRemoveWeight defaults to 1, as for map objects in convertMapItemDef.
			def.stunRemoveWeight = stunRemoveWeight != null ? haxe.lang.Runtime.toInt(stunRemoveWeight) : 1;
			return def;
		}
		/// <summary>
		/// Builds MapObjectLevelDefs for every level from 0 through lvl. Each level takes its
		/// prefab and state prefabs from the def's states, and fn may then copy type-specific stats
		/// from the raw level data.
		/// </summary>
		public static haxe.ds.IntMap convertLevels(haxe.root.Array defLevels, int lvl, haxe.lang.Function fn) {
			haxe.ds.IntMap result = new haxe.ds.IntMap();
			int levelIndex = 0;
			int levelCount = lvl + 1;
			while(levelIndex < levelCount) {
				int l = levelIndex++;
				evtedor.battle.MapObjectLevelDef lvl1 = new evtedor.battle.MapObjectLevelDef();
				// Levels past the end of defLevels reuse the last entry. With three def levels and
				// lvl 4, levels 3 and 4 are both built from defLevels[2].
				object data = l <= defLevels.length - 1 ? defLevels.__get(l) : defLevels.__get(defLevels.length - 1);
				// The level's main prefab is the idle state's prefab, so every level def needs an
				// idle state.
				lvl1.prefab = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.root.Reflect.@field(haxe.lang.Runtime.getField(data, "states", 100391234, true), "idle"), "prefabId", 1744026495, true));
				haxe.ds.StringMap states = new haxe.ds.StringMap();
				int stateIndex = 0;
				haxe.root.Array stateIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(data, "states", 100391234, true));
				while(stateIndex < stateIds.length) {
					string stateId = haxe.lang.Runtime.toString(stateIds.__get(stateIndex));
					++stateIndex;
					object state = haxe.root.Reflect.@field(haxe.lang.Runtime.getField(data, "states", 100391234, true), stateId);
					string extraPrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(state, "extraPrefabId", 196944431, true));
					// Every state id maps to its prefab and its optional extra prefab.
					states.@set(stateId, (object)new evtedor.battle.MapObjectStateDef(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(state, "prefabId", 1744026495, true)), extraPrefabId != null ? extraPrefabId : null));
				}
				lvl1.states = states;
				if(fn != null) {
					// The callback receives the new level def and the raw level data, in that
					// order, which is the signature that copyHealthAndDamage and
					// copyHealthDamageAndDuration follow.
					fn.__hx_invoke2_o(0.0, lvl1, 0.0, data);
				}
				result.@set(l, (object)lvl1);
			}
			return result;
		}
		/// <summary>
		/// Level callback for object types whose levels carry only health and damage.
		/// </summary>
		public static void copyHealthAndDamage(evtedor.battle.MapObjectLevelDef tgt, object src) {
			tgt.health = (int)haxe.lang.Runtime.getField_f(src, "health", 2097555612, true);
			tgt.damage = (int)haxe.lang.Runtime.getField_f(src, "damage", 501518447, true);
		}
		/// <summary>
		/// Level callback for object types whose levels also carry a duration.
		/// </summary>
		public static void copyHealthDamageAndDuration(evtedor.battle.MapObjectLevelDef tgt, object src) {
			tgt.health = (int)haxe.lang.Runtime.getField_f(src, "health", 2097555612, true);
			tgt.damage = (int)haxe.lang.Runtime.getField_f(src, "damage", 501518447, true);
			tgt.duration = (int)haxe.lang.Runtime.getField_f(src, "duration", 344854356, true);
		}
		/// <summary>
		/// Copies the targeting and firing stats shared by the tower-like map objects. minRange,
		/// maxRange, damageRange and damageDist are scaled by 8/100 in integer arithmetic, so
		/// maxRange 500 becomes 40, while damageAngle and the timing values are copied unscaled.
		/// </summary>
		public static void setCommonTowerProps(evtedor.battle.MapObjectDef tgt, object towerDef) {
			tgt.rangeMin = (int)haxe.lang.Runtime.getField_f(towerDef, "minRange", 1532433099, true) * 8 / 100;
			tgt.rangeMax = (int)haxe.lang.Runtime.getField_f(towerDef, "maxRange", 238876793, true) * 8 / 100;
			tgt.shotDelay = (int)haxe.lang.Runtime.getField_f(towerDef, "shotDelay", 1383671849, true);
			tgt.projectileSpeed = (int)haxe.lang.Runtime.getField_f(towerDef, "projectileSpeed", 407925982, true);
			tgt.period = (int)haxe.lang.Runtime.getField_f(towerDef, "attackTime", 119764981, true);
			tgt.damageRange = (int)haxe.lang.Runtime.getField_f(towerDef, "damageRange", 1148949198, true) * 8 / 100;
			object damageDist = haxe.lang.Runtime.getField(towerDef, "damageDist", 707364725, true);
			tgt.damageDist = (damageDist != null ? haxe.lang.Runtime.toInt(damageDist) : 0) * 8 / 100;
			object damageAngle = haxe.lang.Runtime.getField(towerDef, "damageAngle", 54407396, true);
			tgt.damageAngle = damageAngle != null ? haxe.lang.Runtime.toInt(damageAngle) : 0;
			object targetSearchPeriod = haxe.lang.Runtime.getField(towerDef, "targetSearchPeriod", 1768449914, true);
			tgt.targetSearchPeriod = targetSearchPeriod != null ? haxe.lang.Runtime.toInt(targetSearchPeriod) : 0;
			object targetUpdatePeriod = haxe.lang.Runtime.getField(towerDef, "targetUpdatePeriod", 82214107, true);
			tgt.targetUpdatePeriod = targetUpdatePeriod != null ? haxe.lang.Runtime.toInt(targetUpdatePeriod) : 0;
			object targetThreshold = haxe.lang.Runtime.getField(towerDef, "targetThreshold", 425934362, true);
			tgt.targetThreshold = targetThreshold != null ? haxe.lang.Runtime.toInt(targetThreshold) : 0;
		}
		/// <summary>
		/// Converts a map item def at the given level into a MapObjectDef, or returns null for
		/// battle type None, which callers skip. The battle type picks the extra stats and the
		/// level callback; unknown types get levels with prefabs only.
		/// </summary>
		public static evtedor.battle.MapObjectDef convertMapItemDef(object d, int level) {
			if(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(d, "battleType", 1517674514, true)) == "None") {
				return null;
			}
			evtedor.battle.MapObjectDef m = new evtedor.battle.MapObjectDef();
			m.type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(d, "type", 1292432058, true));
			m.battleType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(d, "battleType", 1517674514, true));
			m.size = (int)haxe.lang.Runtime.getField_f(d, "size", 1280549057, true);
			object stunRemoveWeight = haxe.lang.Runtime.getField(d, "stunRemoveWeight", 662322486, true);
			m.stunRemoveWeight = stunRemoveWeight != null ? haxe.lang.Runtime.toInt(stunRemoveWeight) : 1;
			// isExpiring is set only when the def has an expireDuration; this is the same test
			// convertItemDefs and convertObjectsState use to drop expired items.
			if(haxe.lang.Runtime.getField(d, "expireDuration", 1748911699, true) != null) {
				m.isExpiring = true;
			}
			string destroyedPrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(d, "destroyedPrefabId", 1627238520, true));
			if(destroyedPrefabId != null) {
				m.destroyedPrefab = destroyedPrefabId;
			}
			switch(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(d, "battleType", 1517674514, true))) {
			case "FlameGun":
			case "HiddenFlamethrower":
				{
					object flameGun = CastTools.as_FlameGunDef(d);
					BattleConverter.setCommonTowerProps(m, flameGun);
					m.spread = (int)haxe.lang.Runtime.getField_f(flameGun, "spread", 1133691507, true);
					m.dotPercent = (int)haxe.lang.Runtime.getField_f(flameGun, "dotPercent", 1154147132, true);
					// The hidden-flamethrower fields are filled only when that cast returns a
					// non-null object; other flame guns keep the defaults.
					object hiddenFireProps = CastTools.as_HiddenFlameGunDef(d);
					if(hiddenFireProps != null) {
						m.hiddenTakenDamageMultiplier = haxe.lang.Runtime.getField_f(hiddenFireProps, "hiddenTakenDamageMultiplier", 1849768301, true);
						m.attackWaitTime = (int)haxe.lang.Runtime.getField_f(hiddenFireProps, "attackWaitTime", 892203274, true);
					}
					// Flame gun levels are read from the cast object, while the other branches
					// read levels from d directly.
					m.levels = BattleConverter.convertLevels((haxe.root.Array)haxe.lang.Runtime.getField(flameGun, "levels", 609205871, true), level, new haxe.lang.Closure(typeof(BattleConverter), "copyHealthDamageAndDuration", 543666091));
					break;
				}
			
			case "MachineGun":
				{
					object machineGun = CastTools.as_MachineGunDef(d);
					BattleConverter.setCommonTowerProps(m, machineGun);
					m.spread = (int)haxe.lang.Runtime.getField_f(machineGun, "spread", 1133691507, true);
					m.levels = BattleConverter.convertLevels((haxe.root.Array)haxe.lang.Runtime.getField(d, "levels", 609205871, true), level, new haxe.lang.Closure(typeof(BattleConverter), "copyHealthAndDamage", 1955118645));
					break;
				}
			
			case "Mine":
				{
					object mineDef = CastTools.as_MineDef(d);
					m.rangeMin = 0;
					// Mines have no minimum range, and their trigger range becomes rangeMax after
					// the same 8/100 scaling; a triggerRange of 250 gives 20.
					m.rangeMax = (int)haxe.lang.Runtime.getField_f(mineDef, "triggerRange", 1656083813, true) * 8 / 100;
					m.damageRange = (int)haxe.lang.Runtime.getField_f(mineDef, "damageRange", 1148949198, true) * 8 / 100;
					m.period = (int)haxe.lang.Runtime.getField_f(mineDef, "triggerPeriod", 2146362457, true);
					m.shotDelay = (int)haxe.lang.Runtime.getField_f(mineDef, "shotDelay", 1383671849, true);
					haxe.root.Array mineLevels = (haxe.root.Array)haxe.lang.Runtime.getField(d, "levels", 609205871, true);
					// The mine, building, rocket launcher and shield generator branches pass
					// cached single-instance level callbacks, created on first use.
					m.levels = BattleConverter.convertLevels(mineLevels, level, BattleConverter_convertMapItemDef_790__Fun.__hx_current != null ? BattleConverter_convertMapItemDef_790__Fun.__hx_current : (BattleConverter_convertMapItemDef_790__Fun.__hx_current = new BattleConverter_convertMapItemDef_790__Fun()));
					break;
				}
			
			case "NeuroMachinegun":
				{
					object neuroMachineGun = CastTools.as_NeuroMachinegunDef(d);
					BattleConverter.setCommonTowerProps(m, neuroMachineGun);
					m.spread = (int)haxe.lang.Runtime.getField_f(neuroMachineGun, "spread", 1133691507, true);
					m.levels = BattleConverter.convertLevels((haxe.root.Array)haxe.lang.Runtime.getField(d, "levels", 609205871, true), level, new haxe.lang.Closure(typeof(BattleConverter), "copyHealthDamageAndDuration", 543666091));
					break;
				}
			
			case "Building":
			case "HQ":
			case "Outpost":
				{
					haxe.root.Array buildingLevels = (haxe.root.Array)haxe.lang.Runtime.getField(d, "levels", 609205871, true);
					m.levels = BattleConverter.convertLevels(buildingLevels, level, BattleConverter_convertMapItemDef_736__Fun.__hx_current != null ? BattleConverter_convertMapItemDef_736__Fun.__hx_current : (BattleConverter_convertMapItemDef_736__Fun.__hx_current = new BattleConverter_convertMapItemDef_736__Fun()));
					break;
				}
			
			case "RocketLauncher":
				{
					object rocketLauncher = CastTools.as_RocketLauncherDef(d);
					BattleConverter.setCommonTowerProps(m, rocketLauncher);
					m.burstReload = (int)haxe.lang.Runtime.getField_f(rocketLauncher, "burstReload", 1753576729, true);
					haxe.root.Array rocketLevels = (haxe.root.Array)haxe.lang.Runtime.getField(d, "levels", 609205871, true);
					m.levels = BattleConverter.convertLevels(rocketLevels, level, BattleConverter_convertMapItemDef_753__Fun.__hx_current != null ? BattleConverter_convertMapItemDef_753__Fun.__hx_current : (BattleConverter_convertMapItemDef_753__Fun.__hx_current = new BattleConverter_convertMapItemDef_753__Fun()));
					break;
				}
			
			case "ShieldGenerator":
				{
					object shieldGenerator = CastTools.as_ShieldGeneratorDef(d);
					m.rangeMin = (int)haxe.lang.Runtime.getField_f(shieldGenerator, "minRange", 1532433099, true) * 8 / 100;
					m.rangeMax = (int)haxe.lang.Runtime.getField_f(shieldGenerator, "maxRange", 238876793, true) * 8 / 100;
					// Shield generators skip setCommonTowerProps; only their ranges and shield
					// target are taken from the def.
					m.shieldTarget = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(shieldGenerator, "shieldTarget", 374298778, true));
					haxe.root.Array shieldLevels = (haxe.root.Array)haxe.lang.Runtime.getField(d, "levels", 609205871, true);
					m.levels = BattleConverter.convertLevels(shieldLevels, level, BattleConverter_convertMapItemDef_798__Fun.__hx_current != null ? BattleConverter_convertMapItemDef_798__Fun.__hx_current : (BattleConverter_convertMapItemDef_798__Fun.__hx_current = new BattleConverter_convertMapItemDef_798__Fun()));
					break;
				}
			
			case "StunRemovingTurret":
				{
					object stunRemTurret = CastTools.as_StunRemovingTurretDef(d);
					BattleConverter.setCommonTowerProps(m, stunRemTurret);
					m.levels = BattleConverter.convertLevels((haxe.root.Array)haxe.lang.Runtime.getField(d, "levels", 609205871, true), level, new haxe.lang.Closure(typeof(BattleConverter), "copyHealthAndDamage", 1955118645));
					// The def's aimDelay is stored as the object's removeStunDelay.
					m.removeStunDelay = (int)haxe.lang.Runtime.getField_f(stunRemTurret, "aimDelay", 967151294, true);
					m.stunRemoveReload = (int)haxe.lang.Runtime.getField_f(stunRemTurret, "stunRemoveReload", 699604759, true);
					break;
				}
			
			case "TeslaGun":
				{
					object teslaGun = CastTools.as_TeslaTowerDef(d);
					BattleConverter.setCommonTowerProps(m, teslaGun);
					m.levels = BattleConverter.convertLevels((haxe.root.Array)haxe.lang.Runtime.getField(d, "levels", 609205871, true), level, new haxe.lang.Closure(typeof(BattleConverter), "copyHealthDamageAndDuration", 543666091));
					break;
				}
			
			case "LaserGun":
			case "Mortar":
			case "Turret":
				{
					object tower = CastTools.as_TowerDef(d);
					BattleConverter.setCommonTowerProps(m, tower);
					m.levels = BattleConverter.convertLevels((haxe.root.Array)haxe.lang.Runtime.getField(d, "levels", 609205871, true), level, new haxe.lang.Closure(typeof(BattleConverter), "copyHealthAndDamage", 1955118645));
					break;
				}
			
			default:
				{
					// Types outside the switch, for example walls or decorations if present, get
					// levels with prefabs and states but no stat callback.
					m.levels = BattleConverter.convertLevels((haxe.root.Array)haxe.lang.Runtime.getField(d, "levels", 609205871, true), level, null);
					break;
				}
			
			}
			return m;
		}
		/// <summary>
		/// Lists the unit ids whose value in the deploy def's units table is the string None. A
		/// missing table gives an empty list.
		/// </summary>
		public static haxe.root.Array getSelfdeployedUnits(object deployType) {
			haxe.root.Array selfdeployed = new haxe.root.Array();
			object deployUnits = haxe.lang.Runtime.getField(deployType, "units", 652700015, true);
			if(deployUnits != null) {
				int unitIndex = 0;
				haxe.root.Array unitIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(deployUnits);
				while(unitIndex < unitIds.length) {
					string unit = haxe.lang.Runtime.toString(unitIds.__get(unitIndex));
					++unitIndex;
					if(haxe.lang.Runtime.toString(haxe.root.Reflect.@field(deployUnits, unit)) == "None") {
						selfdeployed.push(unit);
					}
				}
			}
			return selfdeployed;
		}
		/// <summary>
		/// Turns an array of x/y objects into a ContourDef, truncating each coordinate to int.
		/// </summary>
		public static evtedor.battle.ContourDef convertContourDef(haxe.root.Array vertices) {
			evtedor.battle.ContourDef contour = new evtedor.battle.ContourDef();
			contour.verts = new haxe.root.Array();
			int vertIndex = 0;
			while(vertIndex < vertices.length) {
				object vert = vertices.__get(vertIndex);
				++vertIndex;
				evtedor.battle.Vec2 v = new evtedor.battle.Vec2(0, 0);
				v.x = (int)haxe.lang.Runtime.getField_f(vert, "x", 120, true);
				v.y = (int)haxe.lang.Runtime.getField_f(vert, "y", 121, true);
				contour.verts.push(v);
			}
			return contour;
		}
		/// <summary>
		/// Same conversion applied to an array of vertex arrays, returning one ContourDef per input
		/// array in the same order. An empty input gives an empty array.
		/// </summary>
		public static evtedor.battle.ContourDef[] convertContourDefList(haxe.root.Array contours) {
			evtedor.battle.ContourDef[] contourList = new evtedor.battle.ContourDef[contours.length];
			int contourIndex = 0;
			int contourCount = contours.length;
			while(contourIndex < contourCount) {
				int i = contourIndex++;
				evtedor.battle.ContourDef contour = new evtedor.battle.ContourDef();
				contour.verts = new haxe.root.Array();
				int vertIndex = 0;
				haxe.root.Array vertices = (haxe.root.Array)contours.__get(i);
				while(vertIndex < vertices.length) {
					object vert = vertices.__get(vertIndex);
					++vertIndex;
					evtedor.battle.Vec2 v = new evtedor.battle.Vec2(0, 0);
					v.x = (int)haxe.lang.Runtime.getField_f(vert, "x", 120, true);
					v.y = (int)haxe.lang.Runtime.getField_f(vert, "y", 121, true);
					contour.verts.push(v);
				}
				contourList[i] = contour;
			}
			return contourList;
		}
		/// <summary>
		/// Builds the starting state of every map object that takes part in the battle: item id,
		/// def id, level, state id, coordinates and starting damage value. Items whose def is
		/// missing, whose battle type is None, or which have expired are left out.
		/// </summary>
		public static haxe.root.Array convertObjectsState(double time, object items, object defs, bool applyDamageState) {
			haxe.root.Array result = new haxe.root.Array(new object[]{});
			int itemIndex = 0;
			haxe.root.Array itemIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while(itemIndex < itemIds.length) {
				string itemId = haxe.lang.Runtime.toString(itemIds.__get(itemIndex));
				++itemIndex;
				object mapItem = haxe.root.Reflect.@field(items, itemId);
				object def = haxe.root.Reflect.@field(defs, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)));
				// The expiry test matches convertItemDefs; in addition, a missing def is skipped
				// here instead of failing.
				if(def == null || haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(def, "battleType", 1517674514, true)) == "None" || haxe.lang.Runtime.getField(def, "expireDuration", 1748911699, true) != null && (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(mapItem, "state", 67859985, true), "stateId", 912399436, true)) == "expired" || haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(mapItem, "state", 67859985, true), "stateId", 912399436, true)) == "idle" && time >= haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(mapItem, "state", 67859985, true), "endTime", 790726024, true))) {
					continue;
				}
				int damagePercent = 0;
				// With applyDamageState, the item's damageState.startPercent is used, and an item
				// without damageState gets 10000. Without it, every item gets 10000.
				if(applyDamageState) {
					object damageState = haxe.lang.Runtime.getField(mapItem, "damageState", 1684497186, true);
					damagePercent = damageState != null ? (int)haxe.lang.Runtime.getField_f(damageState, "startPercent", 1787203203, true) : 10000;
				} else {
					damagePercent = 10000;
				}
				// The item key is parsed as an integer for the object id, so mapItems keys are
				// expected to be numeric strings.
				result.push(new evtedor.battle.ObjectState(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(itemId)), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(mapItem, "defId", 1461859584, true)), (int)haxe.lang.Runtime.getField_f(mapItem, "level", 1919096196, true), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(mapItem, "state", 67859985, true), "stateId", 912399436, true)), (int)haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(mapItem, "coords", 1216652318, true), "x", 120, true), (int)haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(mapItem, "coords", 1216652318, true), "y", 121, true), damagePercent));
			}
			return result;
		}
		/// <summary>
		/// Collects the defending heroes' battle state by passing getHeroes a callback that
		/// captures the hero and fuse defs, the defenderHeroHealthModifier from commonVariables,
		/// the saved health, the perk provider, the nightmare modifier and the result array.
		/// </summary>
		public static haxe.root.Array convertHeroesState(haxe.lang.Function getHeroes, Context context, object savedHeroesHealth, evtedor.modules.perks.IPerksProvider perkProvider, string relevantHeroSkillType, object NightmareBattleModifier) {
			haxe.root.Array result = new haxe.root.Array();
			object heroDefs = context.defs._get(new haxe.root.Array(new object[]{"heroes"}));
			haxe.root.Array heroSkillFuseDefs = (haxe.root.Array)context.defs._get(new haxe.root.Array(new object[]{"heroFuses"}));
			double defenderHeroHealthModifier = haxe.lang.Runtime.toDouble(context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "defenderHeroHealthModifier"})));
			getHeroes.__hx_invoke1_o(0.0, new BattleConverter_convertHeroesState_881__Fun(savedHeroesHealth, relevantHeroSkillType, perkProvider, heroDefs, heroSkillFuseDefs, defenderHeroHealthModifier, context, result, NightmareBattleModifier));
			return result;
		}
		/// <summary>
		/// Builds one SquadState per attacking squad that has units left or that the hero step
		/// keeps. The unit's def and count are filled in, along with its level, the levels of the
		/// units it spawns and any saved health values. A unit listed in a prohibitedUnits modifier
		/// aborts the conversion.
		/// </summary>
		public static haxe.root.Array convertSquadsState(object squads, Context context, bool useDeadHeroes, evtedor.modules.perks.IPerksProvider perkProvider, haxe.root.Array battleModifiers) {
			// getUnitLevel captures the context; it is called with a unit id and returns that
			// unit's level as a number.
			haxe.lang.Function getUnitLevel = new BattleConverter_convertSquadsState_938__Fun(context);
			object heroDefs = context.defs._get(new haxe.root.Array(new object[]{"heroes"}));
			haxe.root.Array heroFuseDefs = (haxe.root.Array)context.defs._get(new haxe.root.Array(new object[]{"heroFuses"}));
			object unitDefs = context.defs._get(new haxe.root.Array(new object[]{"units"}));
			object self = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			object selfHeroesValue = self != null ? haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null;
			object selfHeroes = null;
			if(selfHeroesValue != null) {
				selfHeroes = selfHeroesValue;
			} else {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:949: characters 26-65)"));
			}
			haxe.root.Array result = new haxe.root.Array();
			haxe.root.Array squadIds = haxe.root.Reflect.fields(squads);
			// Squad ids are sorted with a cached comparator instance, so the result follows that
			// order rather than the object's field order.
			BattleConverter_convertSquadsState_952__Fun compareIds = BattleConverter_convertSquadsState_952__Fun.__hx_current != null ? BattleConverter_convertSquadsState_952__Fun.__hx_current : (BattleConverter_convertSquadsState_952__Fun.__hx_current = new BattleConverter_convertSquadsState_952__Fun());
			squadIds.sort(compareIds);
			int squadIndex = 0;
			while(squadIndex < squadIds.length) {
				string key = haxe.lang.Runtime.toString(squadIds.__get(squadIndex));
				++squadIndex;
				object squadData = haxe.root.Reflect.@field(squads, key);
				// skip is a one-element array so that the hero step below, which receives the same
				// array, works on the same flag as this loop.
				bool[] skip = new bool[]{true};
				// The squad id comes from parsing the string key as an integer.
				evtedor.battle.SquadState squadState = new evtedor.battle.SquadState(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(key)));
				object squadUnit = haxe.lang.Runtime.getField(squadData, "units", 652700015, true);
				if(squadUnit != null) {
					int modifierIndex = 0;
					int modifierCount = battleModifiers.length;
					while(modifierIndex < modifierCount) {
						object battleModifier = battleModifiers.__get(modifierIndex);
						++modifierIndex;
						object modification = haxe.lang.Runtime.getField(battleModifier, "modification", 363072348, true);
						// Any prohibitedUnits modifier listing this squad's unit def throws at
						// once, naming the unit.
						if(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(modification).__get(0)) == "prohibitedUnits") {
							haxe.root.Array prohibitedUnits = (haxe.root.Array)haxe.lang.Runtime.getField(modification, "prohibitedUnits", 1490577745, true);
							int unitIndex = 0;
							int unitCount = prohibitedUnits.length;
							while(unitIndex < unitCount) {
								if(haxe.lang.Runtime.toString(prohibitedUnits.__get(unitIndex)) == haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadUnit, "defId", 1461859584, true))) {
									throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("Found prohibited units :: ", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadUnit, "defId", 1461859584, true))));
								}
								++unitIndex;
							}
						}
					}
					// A squad whose unit count is 0 or less starts as skipped; for example, a
					// squad with count 0 and no hero is left out of the result.
					skip[0] = (int)haxe.lang.Runtime.getField_f(squadUnit, "count", 1248019663, true) <= 0;
					squadState.def = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadUnit, "defId", 1461859584, true));
					squadState.count = (int)haxe.lang.Runtime.getField_f(squadUnit, "count", 1248019663, true);
					squadState.level = (int)getUnitLevel.__hx_invoke1_f(0.0, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadUnit, "defId", 1461859584, true)));
					// The spawned-unit lists are read from the unit def at the squad's level,
					// which must be a valid index into that def's levels.
					object spawnedUnits = haxe.lang.Runtime.getField(((haxe.root.Array)haxe.lang.Runtime.getField(haxe.root.Reflect.@field(unitDefs, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadUnit, "defId", 1461859584, true))), "levels", 609205871, true)).__get(squadState.level), "spawnedUnits", 103167925, true);
					if(spawnedUnits != null) {
						squadState.spawnedUnits = new haxe.ds.StringMap();
						int spawnIndex = 0;
						haxe.root.Array spawnIds = haxe.root.Reflect.fields(haxe.lang.Runtime.getField(spawnedUnits, "units", 652700015, true));
						while(spawnIndex < spawnIds.length) {
							string unit = haxe.lang.Runtime.toString(spawnIds.__get(spawnIndex));
							++spawnIndex;
							// Each spawned or on-death unit gets one entry at the player's level
							// for it; an id already listed is not looked up again.
							if(!((haxe.ds.StringMap)(object)squadState.spawnedUnits).exists(unit)) {
								((haxe.ds.StringMap)(object)squadState.spawnedUnits).@set(unit, (object)(int)getUnitLevel.__hx_invoke1_f(0.0, unit));
							}
						}
						object onDeathSpawns = haxe.lang.Runtime.getField(spawnedUnits, "onDeathUnits", 27414426, true);
						if(onDeathSpawns != null) {
							int deathIndex = 0;
							haxe.root.Array deathIds = haxe.root.Reflect.fields(onDeathSpawns);
							while(deathIndex < deathIds.length) {
								string unit = haxe.lang.Runtime.toString(deathIds.__get(deathIndex));
								++deathIndex;
								if(!((haxe.ds.StringMap)(object)squadState.spawnedUnits).exists(unit)) {
									((haxe.ds.StringMap)(object)squadState.spawnedUnits).@set(unit, (object)(int)getUnitLevel.__hx_invoke1_f(0.0, unit));
								}
							}
						}
					}
					// Saved health values are deep-copied so the battle state does not share the
					// array held in storage.
					haxe.root.Array savedHealthes = (haxe.root.Array)haxe.lang.Runtime.getField(squadUnit, "savedHealthes", 742213041, true);
					if(savedHealthes != null) {
						squadState.savedHealthes = (haxe.root.Array)evtedor.core.CopyObject.copyObjectDynamic(savedHealthes);
					}
				}
				object heroId = haxe.lang.Runtime.getField(squadData, "heroId", 138734197, true);
				if(heroId != null) {
					// Squads with a hero run the hero step, which gets useDeadHeroes, the squad
					// data, the shared skip flag, the player's heroes, the perk provider, the
					// defs, the context and the squad state.
					new BattleConverter_convertSquadsState_1001__Fun(useDeadHeroes, squadData, skip, selfHeroes, perkProvider, heroDefs, heroFuseDefs, context, squadState).__hx_invoke1_o(0.0, heroId);
				}
				// The squad is pushed only if the flag ended up false after both the unit and the
				// hero steps.
				if(!skip[0]) {
					result.push(squadState);
				}
			}
			return result;
		}
		/// <summary>
		/// Splits a hero's active ability effects into two summed values and a list of the
		/// remaining effect ids. Every boostAttack effect adds to one sum and every boostHealth
		/// effect to the other, so health boosts of 0.1 and 0.2 give about 0.3. All other effect
		/// ids are kept in order.
		/// </summary>
		public static object convertHeroAbilityEffectsState(Context context, object hero) {
			haxe.root.Array activeEffects = context.modules.heroAbilities.getAbilityEffectsForHero(hero);
			object effectsDefs = context.defs._get(new haxe.root.Array(new object[]{"heroAbilityEffects"}));
			haxe.root.Array effects = new haxe.root.Array(new object[]{});
			double boostHealth = 0.0;
			double boostAttack = 0.0;
			int effectIndex = 0;
			while(effectIndex < activeEffects.length) {
				string effect = haxe.lang.Runtime.toString(activeEffects.__get(effectIndex));
				++effectIndex;
				object effectDef = haxe.lang.Runtime.getField(haxe.root.Reflect.@field(effectsDefs, effect), "effect", 1621318289, true);
				switch(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(effectDef).__get(0))) {
				case "boostAttack":
					{
						boostAttack += haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(effectDef, "boostAttack", 1243812683, true));
						break;
					}
				
				case "boostHealth":
					{
						boostHealth += haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(effectDef, "boostHealth", 1729708063, true));
						break;
					}
				
				default:
					{
						effects.push(effect);
						break;
					}
				
				}
			}
			// The result object holds the remaining effect list under the same effects field id
			// used for skill defs, together with the two boost sums.
			object obj = new haxe.lang.DynamicObject(new int[]{776725698}, new object[]{effects}, new int[]{391336880, 2105145443}, new double[]{boostAttack, boostHealth});
			return obj;
		}
		/// <summary>
		/// Converts one of a hero's skills into a HeroSkillState, with per-effect powers, durations
		/// and ranges computed by the heroSkills module at the hero's fusionCounter. It returns
		/// null when the skill def's type differs from relevantHeroSkillType, and a missing skill
		/// def throws.
		/// </summary>
		public static evtedor.battle.HeroSkillState convertHeroSkill(object hero, string skillId, Context context, string relevantHeroSkillType) {
			haxe.root.Array powers = new haxe.root.Array(new object[]{});
			haxe.root.Array durations = new haxe.root.Array(new object[]{});
			haxe.root.Array ranges = new haxe.root.Array(new object[]{});
			object skillDef = context.defs._get(new haxe.root.Array(new object[]{"heroSkills", skillId}));
			if(skillDef == null) {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:1087: characters 24-68)"));
			}
			if(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(skillDef, "type", 1292432058, true)) != relevantHeroSkillType) {
				return null;
			}
			haxe.root.Array defEffects = (haxe.root.Array)haxe.lang.Runtime.getField(skillDef, "effects", 776725698, true);
			int effectIndex = 0;
			int effectCount = defEffects.length;
			while(effectIndex < effectCount) {
				int i = effectIndex++;
				// abilAddBoost effects keep their power as-is, and every other effect kind has its
				// power multiplied by 100 before truncation, so a power of 0.25 is stored as 25.
				int valuePower = haxe.lang.Runtime.toString(haxe.root.Reflect.fields(defEffects.__get(i)).__get(0)) == "abilAddBoost" ? 1 : 100;
				powers.push((object)(int)(context.modules.heroSkills.calculateSkillPower(skillId, (int)haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true), i) * valuePower));
				durations.push((object)context.modules.heroSkills.calculateSkillDuration(skillId, (int)haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true), i));
				// Ranges get the same 8/100 scaling as the map defs; a calculated range of 250
				// becomes 20.
				ranges.push((object)(context.modules.heroSkills.calculateSkillRange(skillId, (int)haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true), i) * 8 / 100));
			}
			evtedor.battle.HeroSkillState @out = new evtedor.battle.HeroSkillState();
			@out.def = skillId;
			@out.powers = powers;
			@out.durations = durations;
			@out.ranges = ranges;
			// stackup is read from the skill def and set only when present; AddSkill uses it to
			// decide whether a repeated skill sums its powers.
			object stackup = context.defs._get(new haxe.root.Array(new object[]{"heroSkills", skillId, "stackup"}));
			if(stackup != null) {
				@out.stackup = haxe.lang.Runtime.toBool(stackup);
			}
			return @out;
		}
		/// <summary>
		/// Converts a skill-slot item into a HeroSkillState. The item's skillId and level go to the
		/// heroSkills slot calculations, and the skill's effects must exist in defs or the call
		/// throws.
		/// </summary>
		public static evtedor.battle.HeroSkillState convertSlotSkill(object slotSkillItem, Context context, string relevantHeroSkillType) {
			haxe.root.Array powers = new haxe.root.Array(new object[]{});
			haxe.root.Array durations = new haxe.root.Array(new object[]{});
			haxe.root.Array ranges = new haxe.root.Array(new object[]{});
			haxe.root.Array skillDefEffects = (haxe.root.Array)context.defs._get(new haxe.root.Array(new object[]{"heroSkills", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slotSkillItem, "skillId", 857480140, true)), "effects"}));
			if(skillDefEffects == null) {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:1114: characters 23-89)"));
			}
			int effectIndex = 0;
			int effectCount = skillDefEffects.length;
			while(effectIndex < effectCount) {
				int i = effectIndex++;
				int valuePower = haxe.lang.Runtime.toString(haxe.root.Reflect.fields(skillDefEffects.__get(i)).__get(0)) == "abilAddBoost" ? 1 : 100;
				powers.push((object)(int)(context.modules.heroSkills.calculateSlotSkillPower(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slotSkillItem, "skillId", 857480140, true)), (int)haxe.lang.Runtime.getField_f(slotSkillItem, "level", 1919096196, true), i) * valuePower));
				durations.push((object)context.modules.heroSkills.calculateSlotSkillDuration(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slotSkillItem, "skillId", 857480140, true)), (int)haxe.lang.Runtime.getField_f(slotSkillItem, "level", 1919096196, true), i));
				ranges.push((object)(context.modules.heroSkills.calculateSlotSkillRange(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slotSkillItem, "skillId", 857480140, true)), (int)haxe.lang.Runtime.getField_f(slotSkillItem, "level", 1919096196, true), i) * 8 / 100));
			}
			evtedor.battle.HeroSkillState @out = new evtedor.battle.HeroSkillState();
			@out.def = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slotSkillItem, "skillId", 857480140, true));
			@out.powers = powers;
			@out.durations = durations;
			@out.ranges = ranges;
			object stackup = context.defs._get(new haxe.root.Array(new object[]{"heroSkills", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slotSkillItem, "skillId", 857480140, true)), "stackup"}));
			if(stackup != null) {
				@out.stackup = haxe.lang.Runtime.toBool(stackup);
			}
			return @out;
		}
		/// <summary>
		/// Collects a hero's battle skills: first the main skill named by the hero's def, then the
		/// hero's rare skill, then each skill slot. Skills that convert to null are left out, and
		/// the later ones go through AddSkill so that stackable repeats are summed.
		/// </summary>
		public static haxe.root.Array convertHeroSkills(object hero, Context context, string relevantHeroSkillType) {
			haxe.root.Array skills = new haxe.root.Array(new object[]{});
			string mainSkill = haxe.lang.Runtime.toString(context.defs._get(new haxe.root.Array(new object[]{"heroes", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), "skillId"})));
			// Every hero def must name a main skill; a missing skillId throws.
			if(mainSkill == null) {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:1136: characters 27-78)"));
			}
			evtedor.battle.HeroSkillState mainConverted = BattleConverter.convertHeroSkill(hero, mainSkill, context, relevantHeroSkillType);
			if(mainConverted != null) {
				skills.push(mainConverted);
			}
			string rareSkill = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "rareSkillId", 1075329738, true));
			if(rareSkill != null) {
				evtedor.battle.HeroSkillState converted = BattleConverter.convertHeroSkill(hero, rareSkill, context, relevantHeroSkillType);
				if(converted != null) {
					BattleConverter.AddSkill(skills, converted);
				}
			}
			haxe.root.Array skillSlots = (haxe.root.Array)haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true);
			if(skillSlots != null) {
				int slotIndex = 0;
				while(slotIndex < skillSlots.length) {
					object slotSkill = skillSlots.__get(slotIndex);
					++slotIndex;
					evtedor.battle.HeroSkillState converted = BattleConverter.convertSlotSkill(slotSkill, context, relevantHeroSkillType);
					if(converted != null) {
						BattleConverter.AddSkill(skills, converted);
					}
				}
			}
			return skills;
		}
		/// <summary>
		/// Adds a skill state to the list, unless an entry with the same def and stackup set is
		/// already present. In that case the new powers are added into the existing entry's powers
		/// index by index, and the durations and ranges stay as they were. For example, an existing
		/// [200, 50] with a new [100, 30] becomes [300, 80].
		/// </summary>
		public static void AddSkill(haxe.root.Array skills, evtedor.battle.HeroSkillState skill) {
			bool appended = false;
			int skillIndex = 0;
			while(skillIndex < skills.length) {
				evtedor.battle.HeroSkillState source = (evtedor.battle.HeroSkillState)skills.__get(skillIndex);
				++skillIndex;
				if(source.stackup && source.def == skill.def) {
					int powerIndex = 0;
					int powerCount = skill.powers.length;
					while(powerIndex < powerCount) {
						int index = powerIndex++;
						haxe.root.Array summedPowers = source.powers;
						summedPowers.__set(index, (object)(haxe.lang.Runtime.toInt(summedPowers.__get(index)) + haxe.lang.Runtime.toInt(skill.powers.__get(index))));
					}
					appended = true;
					break;
				}
			}
			if(!appended) {
				skills.push(skill);
			}
		}
		/// <summary>
		/// Builds SkillDefs keyed by skill id for every skill that can appear in the battle: each
		/// attacking squad hero's main, rare and slot skills, then the defending heroes' skills
		/// through the callback, then the skills of attack and defense effect modifiers. Apart from
		/// the main skill, a skill id already present is not converted again.
		/// </summary>
		public static haxe.ds.StringMap convertHeroSkillDefs(object squads, object mapItems, object heroDefs, object skillDefs, haxe.root.Array fuseDefs, object attackHeroes, haxe.lang.Function getDefenseHeroes, haxe.root.Array battleModifiers) {
			haxe.ds.StringMap res = new haxe.ds.StringMap();
			int squadIndex = 0;
			haxe.root.Array squadIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
			while(squadIndex < squadIds.length) {
				string squadId = haxe.lang.Runtime.toString(squadIds.__get(squadIndex));
				++squadIndex;
				if(haxe.lang.Runtime.getField(haxe.root.Reflect.@field(squads, squadId), "heroId", 138734197, true) == null) {
					continue;
				}
				object heroId = haxe.lang.Runtime.getField(haxe.root.Reflect.@field(squads, squadId), "heroId", 138734197, true);
				int attackHeroId = 0;
				if(heroId != null) {
					attackHeroId = haxe.lang.Runtime.toInt(heroId);
				} else {
					throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:1191: characters 26-55)"));
				}
				// The hero record and its def are found the same way as in convertHeroDefs,
				// through the hero id in string form.
				string heroDefId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.root.Reflect.@field(attackHeroes, haxe.root.Std.@string((object)attackHeroId)), "defId", 1461859584, true));
				object heroDef = haxe.root.Reflect.@field(heroDefs, heroDefId);
				object squadHero = haxe.root.Reflect.@field(attackHeroes, haxe.root.Std.@string((object)attackHeroId));
				string mainSkillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true));
				evtedor.battle.skills.SkillDef mainSkillDef = BattleConverter.convertHeroSkillDef(haxe.root.Reflect.@field(skillDefs, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true))));
				// The main skill is set unconditionally, so a main skill shared by two heroes is
				// simply converted again.
				res.@set(mainSkillId, (object)mainSkillDef);
				string rareSkillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(squadHero, "rareSkillId", 1075329738, true));
				// A rare skill equal to the hero's main skill is not converted a second time.
				if(rareSkillId != null && rareSkillId != haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true))) {
					evtedor.battle.skills.SkillDef rareSkillDef = BattleConverter.convertHeroSkillDef(haxe.root.Reflect.@field(skillDefs, rareSkillId));
					res.@set(rareSkillId, (object)rareSkillDef);
				}
				haxe.root.Array skillSlots = (haxe.root.Array)haxe.lang.Runtime.getField(squadHero, "skillSlots", 1302228324, true);
				if(skillSlots != null) {
					int slotIndex = 0;
					while(slotIndex < skillSlots.length) {
						object slotSkill = skillSlots.__get(slotIndex);
						++slotIndex;
						if(!res.exists(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slotSkill, "skillId", 857480140, true)))) {
							string slotSkillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slotSkill, "skillId", 857480140, true));
							evtedor.battle.skills.SkillDef slotSkillDef = BattleConverter.convertHeroSkillDef(haxe.root.Reflect.@field(skillDefs, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(slotSkill, "skillId", 857480140, true))));
							res.@set(slotSkillId, (object)slotSkillDef);
						}
					}
				}
			}
			// Defending heroes add their skills into the same map through a callback that captures
			// res, skillDefs and heroDefs.
			getDefenseHeroes.__hx_invoke1_o(0.0, new BattleConverter_convertHeroSkillDefs_1209__Fun(res, skillDefs, heroDefs));
			// Modifier skills are added last and only if absent, so a skill already added for a
			// hero keeps its def.
			int modifierIndex = 0;
			while(modifierIndex < battleModifiers.length) {
				object battleModifier = battleModifiers.__get(modifierIndex);
				++modifierIndex;
				object modification = haxe.lang.Runtime.getField(battleModifier, "modification", 363072348, true);
				switch(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(modification).__get(0))) {
				case "attackEffect":
					{
						object attackEffect = haxe.lang.Runtime.getField(modification, "attackEffect", 1924845689, true);
						if(!res.exists(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(attackEffect, "skillId", 857480140, true)))) {
							string attackSkillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(attackEffect, "skillId", 857480140, true));
							evtedor.battle.skills.SkillDef skillDef = BattleConverter.convertHeroSkillDef(haxe.root.Reflect.@field(skillDefs, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(attackEffect, "skillId", 857480140, true))));
							res.@set(attackSkillId, (object)skillDef);
						}
						break;
					}
				
				case "defenseEffect":
					{
						object defenseEffect = haxe.lang.Runtime.getField(modification, "defenseEffect", 944461873, true);
						if(!res.exists(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(defenseEffect, "skillId", 857480140, true)))) {
							string defenseSkillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(defenseEffect, "skillId", 857480140, true));
							evtedor.battle.skills.SkillDef skillDef = BattleConverter.convertHeroSkillDef(haxe.root.Reflect.@field(skillDefs, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(defenseEffect, "skillId", 857480140, true))));
							res.@set(defenseSkillId, (object)skillDef);
						}
						break;
					}
				
				default:
					{
						break;
					}
				
				}
			}
			return res;
		}
		/// <summary>
		/// Converts a raw skill def into a SkillDef with one typed effect per entry of its effects
		/// array. The first field of each entry picks the effect class, and its stat field picks
		/// the subclass. A stat that is not listed throws not implemented.
		/// </summary>
		public static evtedor.battle.skills.SkillDef convertHeroSkillDef(object skillDef) {
			// The output array has the same length as effects and is filled by position, so effect
			// i here matches the power index i that convertHeroSkill produces for the same skill.
			evtedor.battle.skills.SkillEffectDef[] effects = new evtedor.battle.skills.SkillEffectDef[((haxe.root.Array)haxe.lang.Runtime.getField(skillDef, "effects", 776725698, true)).length];
			int i = 0;
			int effectIndex = 0;
			haxe.root.Array dynEffects = (haxe.root.Array)haxe.lang.Runtime.getField(skillDef, "effects", 776725698, true);
			while(effectIndex < dynEffects.length) {
				object dynEff = dynEffects.__get(effectIndex);
				++effectIndex;
				int slot = i++;
				evtedor.battle.skills.SkillEffectDef effect = null;
				switch(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(dynEff).__get(0))) {
				case "abilAddBoost":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "abilAddBoost", 622336102, true);
						evtedor.battle.skills.AbilBoostCount boost = null;
						// paratroops is the only stat accepted for additive ability boosts; any
						// other stat throws.
						if(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "stat", 1281090516, true)) == "paratroops") {
							boost = new evtedor.battle.skills.AbilBoostCount();
						} else {
							throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "not implemented"));
						}
						string abil = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "abil", 1080584964, true));
						if(abil != null) {
							boost.abil = abil;
						}
						effect = boost;
						break;
					}
				
				case "abilMultBoost":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "abilMultBoost", 1629511023, true);
						evtedor.battle.skills.AbilBoost boost1 = null;
						switch(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "stat", 1281090516, true))) {
						case "cooldown":
							{
								boost1 = new evtedor.battle.skills.AbilBoostCooldown();
								break;
							}
						
						case "damage":
							{
								boost1 = new evtedor.battle.skills.AbilBoostDamage();
								break;
							}
						
						case "duration":
							{
								boost1 = new evtedor.battle.skills.AbilBoostDuration();
								break;
							}
						
						case "range":
							{
								boost1 = new evtedor.battle.skills.AbilBoostRange();
								break;
							}
						
						default:
							{
								throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "not implemented"));
							}
						
						}
						string abil = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "abil", 1080584964, true));
						if(abil != null) {
							boost1.abil = abil;
						}
						effect = boost1;
						break;
					}
				
				case "armorReducingExplosion":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "armorReducingExplosion", 479171891, true);
						evtedor.battle.skills.ArmorReducingExplosionSkill skill = new evtedor.battle.skills.ArmorReducingExplosionSkill();
						string defId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "defId", 1461859584, true));
						if(defId != null) {
							skill.defId = defId;
						}
						object global = haxe.lang.Runtime.getField(eff, "global", 665989475, true);
						// For this effect, a missing global flag is written as false; the two
						// bullet effects below write the flag only when it is present.
						skill.@global = global != null && haxe.lang.Runtime.toBool(global);
						effect = skill;
						break;
					}
				
				case "energyGainIncrease":
					{
						effect = new evtedor.battle.skills.EnergyGainIncrease();
						break;
					}
				
				case "explodeOnDeathBoost":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "explodeOnDeathBoost", 1938023119, true);
						evtedor.battle.skills.ExplodeOnDeath skill = new evtedor.battle.skills.ExplodeOnDeath();
						object range = haxe.lang.Runtime.getField(eff, "range", 1679795645, true);
						if(range != null) {
							skill.range = haxe.lang.Runtime.toInt(range);
						}
						effect = skill;
						break;
					}
				
				case "explosionBullet":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "explosionBullet", 1151612855, true);
						evtedor.battle.skills.ExplosionBulletSkill skill = new evtedor.battle.skills.ExplosionBulletSkill();
						string defId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "defId", 1461859584, true));
						if(defId != null) {
							skill.defId = defId;
						}
						object global = haxe.lang.Runtime.getField(eff, "global", 665989475, true);
						if(global != null) {
							skill.@global = haxe.lang.Runtime.toBool(global);
						}
						effect = skill;
						break;
					}
				
				case "freezeBullet":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "freezeBullet", 1595436025, true);
						evtedor.battle.skills.FreezeBulletSkill skill = new evtedor.battle.skills.FreezeBulletSkill();
						skill.stat = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "stat", 1281090516, true));
						string defId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "defId", 1461859584, true));
						if(defId != null) {
							skill.defId = defId;
						}
						object global = haxe.lang.Runtime.getField(eff, "global", 665989475, true);
						if(global != null) {
							skill.@global = haxe.lang.Runtime.toBool(global);
						}
						effect = skill;
						break;
					}
				
				case "rangeActionArmor":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "rangeActionArmor", 710914092, true);
						string defId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "defId", 1461859584, true));
						// rangeActionArmor and rangeUnitArmor pass their target id and optional
						// defId straight to the effect's constructor.
						effect = new evtedor.battle.skills.RangeActionArmorSkill(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "actionId", 1628788017, true)), defId != null ? defId : null);
						break;
					}
				
				case "rangeBuildingBoost":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "rangeBuildingBoost", 1528064018, true);
						evtedor.battle.skills.BuildingBoost boost = null;
						switch(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "stat", 1281090516, true))) {
						case "attackSpeed":
							{
								boost = new evtedor.battle.skills.BuildingBoostAttackSpeed();
								break;
							}
						
						case "damage":
							{
								boost = new evtedor.battle.skills.BuildingBoostDamage();
								break;
							}
						
						case "destructionResistance":
							{
								boost = new evtedor.battle.skills.BuildingBoostDestructionResistance();
								break;
							}
						
						case "duration":
							{
								boost = new evtedor.battle.skills.BuildingBoostDuration();
								break;
							}
						
						case "energyGainPenalty":
							{
								boost = new evtedor.battle.skills.BuildingBoostEnergyGainPenalty();
								break;
							}
						
						case "health":
							{
								boost = new evtedor.battle.skills.BuildingBoostHealth();
								break;
							}
						
						default:
							{
								throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "not implemented"));
							}
						
						}
						object global = haxe.lang.Runtime.getField(eff, "global", 665989475, true);
						boost.@global = global != null && haxe.lang.Runtime.toBool(global);
						// affectTemporary is read with toBool without a presence check, unlike
						// global just above.
						boost.affectTemporary = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(eff, "affectTemporary", 825816508, true));
						string defId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "defId", 1461859584, true));
						if(defId != null) {
							boost.defId = defId;
						}
						effect = boost;
						break;
					}
				
				case "rangeUnitArmor":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "rangeUnitArmor", 1551880158, true);
						string defId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "defId", 1461859584, true));
						effect = new evtedor.battle.skills.RangeUnitArmorSkill(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "unitId", 1670689663, true)), defId != null ? defId : null);
						break;
					}
				
				case "timeLimitedBoost":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "timeLimitedBoost", 590744598, true);
						evtedor.battle.skills.TimeLimetedEffectDef skill = null;
						switch(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "stat", 1281090516, true))) {
						case "armor":
							{
								skill = new evtedor.battle.skills.TimeLimitedArmorBoost();
								break;
							}
						
						case "damage":
							{
								skill = new evtedor.battle.skills.TimeLimitedDamageBoost();
								break;
							}
						
						case "moveSpeed":
							{
								skill = new evtedor.battle.skills.TimeLimitedMoveSpeedBoost();
								break;
							}
						
						default:
							{
								throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "not implemented"));
							}
						
						}
						object applyToHeroes = haxe.lang.Runtime.getField(eff, "applyToHeroes", 1874397777, true);
						if(applyToHeroes != null) {
							skill.applyToHeroes = haxe.lang.Runtime.toBool(applyToHeroes);
						}
						effect = skill;
						break;
					}
				
				case "unitBoost":
					{
						object eff = haxe.lang.Runtime.getField(dynEff, "unitBoost", 903556607, true);
						evtedor.battle.skills.UnitBoost boost = null;
						switch(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "stat", 1281090516, true))) {
						case "attackSpeed":
							{
								boost = new evtedor.battle.skills.UnitBoostAttackSpeed();
								break;
							}
						
						case "damage":
							{
								boost = new evtedor.battle.skills.UnitBoostDamage();
								break;
							}
						
						case "heal":
							{
								boost = new evtedor.battle.skills.UnitBoostHeal();
								break;
							}
						
						case "health":
							{
								boost = new evtedor.battle.skills.UnitBoostHealth();
								break;
							}
						
						case "mineArmour":
							{
								boost = new evtedor.battle.skills.UnitBoostMineArmour();
								break;
							}
						
						case "moveSpeed":
							{
								boost = new evtedor.battle.skills.UnitBoostSpeed();
								break;
							}
						
						default:
							{
								throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "not implemented"));
							}
						
						}
						string unitId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(eff, "unitId", 1670689663, true));
						if(unitId != null) {
							boost.unitId = unitId;
						}
						object global = haxe.lang.Runtime.getField(eff, "global", 665989475, true);
						if(global != null) {
							boost.@global = haxe.lang.Runtime.toBool(global);
						}
						object hero = haxe.lang.Runtime.getField(eff, "hero", 1158363130, true);
						if(hero != null) {
							boost.hero = haxe.lang.Runtime.toBool(hero);
						}
						object applyOrder = haxe.lang.Runtime.getField(eff, "applyOrder", 1618111552, true);
						if(applyOrder != null) {
							boost.applyOrder = haxe.lang.Runtime.toInt(applyOrder);
						}
						effect = boost;
						break;
					}
				
				default:
					{
						// Unlisted effect kinds get a base SkillEffectDef, which keeps the slot
						// filled so the positions still line up with the power arrays.
						effect = new evtedor.battle.skills.SkillEffectDef();
						break;
					}
				
				}
				effects[slot] = effect;
			}
			return new evtedor.battle.skills.SkillDef(effects);
		}
		/// <summary>
		/// Adds a SkillDef for every perk type in defs.perkTypes into the skills map, keyed by perk
		/// id. All perk types are added here; isPerkActive is used only by convertPerks.
		/// </summary>
		public static void convertPerksToSkills(haxe.ds.StringMap skills, object perks) {
			int perkIndex = 0;
			haxe.root.Array perkIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(perks);
			while(perkIndex < perkIds.length) {
				string skillId = haxe.lang.Runtime.toString(perkIds.__get(perkIndex));
				++perkIndex;
				skills.@set(skillId, (object)BattleConverter.convertPerkToSkill(skillId, haxe.root.Reflect.@field(perks, skillId)));
			}
		}
		/// <summary>
		/// Turns one perk type def into a SkillDef holding a single effect. The perk's kind and its
		/// type field choose the effect class; kinds without a battle effect get a SkillDef with no
		/// effects.
		/// </summary>
		public static evtedor.battle.skills.SkillDef convertPerkToSkill(string effectId, object perk) {
			switch(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(perk).__get(0))) {
			case "battleBuilding":
				{
					object battleBuilding = haxe.lang.Runtime.getField(perk, "battleBuilding", 703749068, true);
					evtedor.battle.skills.BuildingBoost boost = null;
					switch(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleBuilding, "type", 1292432058, true))) {
					case "Damage":
						{
							boost = new evtedor.battle.skills.BuildingBoostDamage();
							break;
						}
					
					case "Heal":
						{
							// A Heal building perk throws instead of producing a skill.
							throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Heal perk not implemented for buildings"));
						}
					
					case "Health":
						{
							boost = new evtedor.battle.skills.BuildingBoostHealth();
							break;
						}
					
					}
					boost.type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(battleBuilding, "mapItemType", 138423337, true));
					return evtedor.battle.skills.SkillDef.createFromEffect(boost);
				}
			
			case "battleCommon":
				{
					// A battleCommon perk becomes a global unit damage boost with no unit filter
					// set.
					return evtedor.battle.skills.SkillDef.createFromEffect(new evtedor.battle.skills.UnitBoostDamage(){ @global = true });
				}
			
			case "hero":
				{
					object hero = haxe.lang.Runtime.getField(perk, "hero", 1158363130, true);
					evtedor.battle.skills.UnitBoost boost = null;
					switch(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "type", 1292432058, true))) {
					case "Damage":
						{
							boost = new evtedor.battle.skills.UnitBoostDamage();
							break;
						}
					
					case "Heal":
						{
							// A hero Heal perk sets the hero flag on the heal boost, while its
							// Damage and Health counterparts do not.
							boost = new evtedor.battle.skills.UnitBoostHeal(){ hero = true };
							break;
						}
					
					case "Health":
						{
							boost = new evtedor.battle.skills.UnitBoostHealth();
							break;
						}
					
					}
					boost.@global = true;
					// Hero perks use the literal unit id None, whereas unit perks name the unit
					// taken from the perk def.
					boost.unitId = "None";
					return evtedor.battle.skills.SkillDef.createFromEffect(boost);
				}
			
			case "unit":
				{
					object dynUnit = haxe.lang.Runtime.getField(perk, "unit", 1302973060, true);
					evtedor.battle.skills.UnitBoost boost = null;
					switch(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(dynUnit, "type", 1292432058, true))) {
					case "Damage":
						{
							boost = new evtedor.battle.skills.UnitBoostDamage();
							break;
						}
					
					case "Heal":
						{
							boost = new evtedor.battle.skills.UnitBoostHeal();
							break;
						}
					
					case "Health":
						{
							boost = new evtedor.battle.skills.UnitBoostHealth();
							break;
						}
					
					}
					boost.@global = true;
					boost.unitId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(dynUnit, "unit", 1302973060, true));
					return evtedor.battle.skills.SkillDef.createFromEffect(boost);
				}
			
			default:
				{
					return new evtedor.battle.skills.SkillDef(new evtedor.battle.skills.SkillEffectDef[]{});
				}
			
			}
		}
		/// <summary>
		/// Computes one side's perk bonuses as a map from perk id to an integer value. It takes
		/// every perk type that isPerkActive allows for the role, asks the provider for its value,
		/// drops values of 0 or less, and stores the rest multiplied by 100 and rounded.
		/// </summary>
		public static haxe.ds.StringMap convertPerks(Context context, evtedor.modules.perks.IPerksProvider provider, string role) {
			object rawPerkBonuses = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object perkTypes = context.defs._get(new haxe.root.Array(new object[]{"perkTypes"}));
			int perkIndex = 0;
			haxe.root.Array perkIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(perkTypes);
			while(perkIndex < perkIds.length) {
				string perkEffectId = haxe.lang.Runtime.toString(perkIds.__get(perkIndex));
				++perkIndex;
				object perkDef = haxe.root.Reflect.@field(perkTypes, perkEffectId);
				if(!BattleConverter.isPerkActive(context, perkDef, role)) {
					continue;
				}
				double perkValue = provider.getValue(perkEffectId);
				// A provider value of 0 or less leaves the perk out of the map, so the battle sees
				// no entry at all rather than a zero.
				if(perkValue <= 0) {
					continue;
				}
				if(!haxe.root.Reflect.hasField(rawPerkBonuses, perkEffectId)) {
					haxe.root.Reflect.setField(rawPerkBonuses, perkEffectId, (object)perkValue);
				} else {
					haxe.root.Reflect.setField(rawPerkBonuses, perkEffectId, (object)haxe.lang.Runtime.toDouble(haxe.lang.Runtime.plus(haxe.root.Reflect.@field(rawPerkBonuses, perkEffectId), (object)perkValue)));
				}
			}
			haxe.ds.StringMap result = new haxe.ds.StringMap();
			int bonusIndex = 0;
			haxe.root.Array bonusIds = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(rawPerkBonuses);
			while(bonusIndex < bonusIds.length) {
				string id = haxe.lang.Runtime.toString(bonusIds.__get(bonusIndex));
				++bonusIndex;
				// For example, a perk value of 0.25 is stored as 25, and a value of 1.5 as 150.
				result.@set(id, (object)haxe.root.Math.round(haxe.lang.Runtime.toDouble(haxe.root.Reflect.@field(rawPerkBonuses, id)) * 100));
			}
			return result;
		}
		/// <summary>
		/// Decides whether a perk type applies to a battle role. Building perks apply only to
		/// Defense, common, energy and unit perks only to Attack, and hero perks to the role named
		/// in their battleRole. The listed economy kinds never apply, and an unlisted kind throws
		/// invalid choice.
		/// </summary>
		public static bool isPerkActive(Context context, object perkTypeDef, string role) {
			bool isActive = false;
			switch(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(perkTypeDef).__get(0))) {
			case "battleBuilding":
				{
					isActive = role == "Defense";
					break;
				}
			
			case "battleBuildingsCommon":
				{
					isActive = role == "Defense";
					break;
				}
			
			case "battleCommon":
				{
					isActive = role == "Attack";
					break;
				}
			
			case "battleEnergy":
				{
					isActive = role == "Attack";
					break;
				}
			
			case "hero":
				{
					object perkData = haxe.lang.Runtime.getField(perkTypeDef, "hero", 1158363130, true);
					isActive = role == haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(perkData, "battleRole", 1494997198, true));
					break;
				}
			
			case "heroPlaceLimit":
				{
					isActive = false;
					break;
				}
			
			case "mineProduce":
				{
					isActive = false;
					break;
				}
			
			case "resource":
				{
					isActive = false;
					break;
				}
			
			case "traininGroundCapacity":
				{
					isActive = false;
					break;
				}
			
			case "unit":
				{
					isActive = role == "Attack";
					break;
				}
			
			case "warReward":
				{
					isActive = false;
					break;
				}
			
			case "zoneProduce":
				{
					isActive = false;
					break;
				}
			
			default:
				{
					throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "invalid choice"));
				}
			
			}
			if(!isActive) {
				return false;
			}
			// Only battleBuildingsCommon perks can carry the primaryMap flag, and for every other
			// kind the restriction is off.
			bool primaryMapRestiction = false;
			if(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(perkTypeDef).__get(0)) == "battleBuildingsCommon") {
				object perkData = haxe.lang.Runtime.getField(perkTypeDef, "battleBuildingsCommon", 83441586, true);
				object primaryMapValue = haxe.lang.Runtime.getField(perkData, "primaryMap", 1995130874, true);
				primaryMapRestiction = primaryMapValue != null && haxe.lang.Runtime.toBool(primaryMapValue);
			} else {
				primaryMapRestiction = false;
			}
			bool primaryMap = false;
			if(primaryMapRestiction) {
				object map = haxe.lang.Runtime.getField(context.storage.data, "map", 5442204, true);
				// When the flag is set, the perk is turned off if the current map record has a
				// mineLevel field. For example, the perk applies on a map whose record has no
				// mineLevel but not on one that has it.
				primaryMap = !((map != null ? haxe.lang.Runtime.getField(map, "mineLevel", 206537201, true) : null) == null);
			} else {
				primaryMap = false;
			}
			if(primaryMap) {
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns the attacker's starting energy: self.player.energy plus the provider's value for
		/// the reserved BattleEnergy perk, multiplied by 100 and truncated. Energy 12.5 with a
		/// bonus of 2 gives 1450. A missing player or energy value throws.
		/// </summary>
		public static int convertEnergyState(Context context, evtedor.modules.perks.IPerksProvider perkProvider) {
			object self = haxe.lang.Runtime.getField(context.storage.data, "self", 1280347020, true);
			object player = self != null ? haxe.lang.Runtime.getField(self, "player", 934865761, true) : null;
			object energy = player != null ? (object)haxe.lang.Runtime.getField_f(player, "energy", 2067310792, true) : null;
			double num = 0.0;
			if(energy != null) {
				num = haxe.lang.Runtime.toDouble(energy);
			} else {
				throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "Value is null! (at src/rambo/BattleConverter.hx:1462: characters 28-74)"));
			}
			double energyPerkBonus = perkProvider.getValue(evtedor._ReservedPerkEffectId.ReservedPerkEffectId_Impl_.toPerkEffectId("BattleEnergy"));
			double energyValue = num + energyPerkBonus;
			return (int)(energyValue * 100);
		}
		/// <summary>
		/// Converts the heroAbilityEffects table into typed HeroAbilityEffect values keyed by
		/// effect name. Fractional chances and percents are multiplied by 100 and truncated, ranges
		/// get the 8/100 integer scaling, and durations, counts and stack limits are truncated
		/// without scaling.
		/// </summary>
		public static haxe.ds.StringMap convertHeroAbilityEffects(object defs) {
			haxe.ds.StringMap result = new haxe.ds.StringMap();
			int effectIndex = 0;
			haxe.root.Array effectNames = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(defs);
			while(effectIndex < effectNames.length) {
				string name = haxe.lang.Runtime.toString(effectNames.__get(effectIndex));
				++effectIndex;
				object def = haxe.lang.Runtime.getField(haxe.root.Reflect.@field(defs, name), "effect", 1621318289, true);
				evtedor.battle.HeroAbilityEffect effect = null;
				switch(haxe.lang.Runtime.toString(haxe.root.Reflect.fields(def).__get(0))) {
				case "armor":
					{
						effect = evtedor.battle.HeroAbilityEffect.Armor((int)(haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(def, "armor", 629911167, true)) * 100));
						break;
					}
				
				case "berserk":
					{
						object berserk = haxe.lang.Runtime.getField(def, "berserk", 1027709338, true);
						// For example, a berserk chance of 0.5 and a damageAddPercent of 0.25
						// become 50 and 25, while its duration and maxStack are only truncated.
						effect = evtedor.battle.HeroAbilityEffect.Berserk(new evtedor.battle.BerserkStats((int)(haxe.lang.Runtime.getField_f(berserk, "chance", 930254324, true) * 100), (int)haxe.lang.Runtime.getField_f(berserk, "duration", 344854356, true), (int)(haxe.lang.Runtime.getField_f(berserk, "attackSpeedAddPercent", 2073775651, true) * 100), (int)(haxe.lang.Runtime.getField_f(berserk, "damageAddPercent", 918481907, true) * 100), (int)haxe.lang.Runtime.getField_f(berserk, "maxStack", 774420996, true)));
						break;
					}
				
				case "boostArtillery":
					{
						object boostArtillery = haxe.lang.Runtime.getField(def, "boostArtillery", 509952739, true);
						// Artillery boost ranges are truncated first and then scaled, so a range
						// of 500 becomes 40.
						effect = evtedor.battle.HeroAbilityEffect.BoostArtillery(new evtedor.battle.actions.ArtilleryBoostStats((int)(haxe.lang.Runtime.getField_f(boostArtillery, "percent", 2027596485, true) * 100), (int)haxe.lang.Runtime.getField_f(boostArtillery, "duration", 344854356, true), (int)haxe.lang.Runtime.getField_f(boostArtillery, "range", 1679795645, true) * 8 / 100));
						break;
					}
				
				// boostAttack and boostHealth are left out of the result, because
				// convertHeroAbilityEffectsState folds them into per-hero sums instead.
				case "boostAttack":
					{
						continue;
					}
				
				case "boostEnrage":
					{
						object boostEnrage = haxe.lang.Runtime.getField(def, "boostEnrage", 1842782201, true);
						effect = evtedor.battle.HeroAbilityEffect.BoostEnrage((int)haxe.lang.Runtime.getField_f(boostEnrage, "duration", 344854356, true));
						break;
					}
				
				case "boostFreeze":
					{
						object boostFreeze = haxe.lang.Runtime.getField(def, "boostFreeze", 423076314, true);
						effect = evtedor.battle.HeroAbilityEffect.BoostFreeze((int)(haxe.lang.Runtime.getField_f(boostFreeze, "damageAddPercent", 918481907, true) * 100));
						break;
					}
				
				case "boostHealth":
					{
						continue;
					}
				
				case "boostMedkit":
					{
						object boostMedkit = haxe.lang.Runtime.getField(def, "boostMedkit", 1759307277, true);
						effect = evtedor.battle.HeroAbilityEffect.BoostMedkit((int)(haxe.lang.Runtime.getField_f(boostMedkit, "armorPercent", 1637384710, true) * 100));
						break;
					}
				
				case "boostParatroops":
					{
						object boostParatroops = haxe.lang.Runtime.getField(def, "boostParatroops", 727050372, true);
						object damageAttackSlow = haxe.lang.Runtime.getField(boostParatroops, "damageAttackSlow", 1557569336, true);
						// The paratroops boost carries its own nested damageAttackSlow block,
						// converted the same way as the standalone damageAttackSlow effect below.
						effect = evtedor.battle.HeroAbilityEffect.BoostParatroops((int)(haxe.lang.Runtime.getField_f(boostParatroops, "healthBonusPercent", 1457716386, true) * 100), new evtedor.battle.DamageAttackSlowStats((int)(haxe.lang.Runtime.getField_f(damageAttackSlow, "chance", 930254324, true) * 100), (int)(haxe.lang.Runtime.getField_f(damageAttackSlow, "percent", 2027596485, true) * 100), (int)haxe.lang.Runtime.getField_f(damageAttackSlow, "duration", 344854356, true), haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(damageAttackSlow, "stackable", 1619859682, true))));
						break;
					}
				
				case "buildingActionArmor":
					{
						object actionArmor = haxe.lang.Runtime.getField(def, "buildingActionArmor", 1765822677, true);
						effect = evtedor.battle.HeroAbilityEffect.BuildingActionArmor((int)(haxe.lang.Runtime.getField_f(actionArmor, "percent", 2027596485, true) * 100));
						break;
					}
				
				case "buildingAttackBoost":
					{
						object attackBoost = haxe.lang.Runtime.getField(def, "buildingAttackBoost", 1341622311, true);
						effect = evtedor.battle.HeroAbilityEffect.BuildingAttackBoost(new evtedor.battle.BuildingAttackBoostStats((int)(haxe.lang.Runtime.getField_f(attackBoost, "percent", 2027596485, true) * 100), (int)haxe.lang.Runtime.getField_f(attackBoost, "maxStack", 774420996, true)));
						break;
					}
				
				case "buildingDamageStun":
					{
						object damageStun = haxe.lang.Runtime.getField(def, "buildingDamageStun", 1556878557, true);
						haxe.root.Array strItems = new haxe.root.Array();
						int itemIndex = 0;
						// The stunned map item types are copied into a new array as strings.
						haxe.root.Array dynItems = (haxe.root.Array)haxe.lang.Runtime.getField(damageStun, "mapItems", 961485764, true);
						while(itemIndex < dynItems.length) {
							object item = dynItems.__get(itemIndex);
							++itemIndex;
							strItems.push(haxe.lang.Runtime.toString(item));
						}
						effect = evtedor.battle.HeroAbilityEffect.BuildingDamageStun(strItems, (int)(haxe.lang.Runtime.getField_f(damageStun, "chance", 930254324, true) * 100), (int)haxe.lang.Runtime.getField_f(damageStun, "duration", 344854356, true));
						break;
					}
				
				case "buildingHitHeal":
					{
						object hitHeal = haxe.lang.Runtime.getField(def, "buildingHitHeal", 1586887943, true);
						effect = evtedor.battle.HeroAbilityEffect.BuildingHitHeal((int)(haxe.lang.Runtime.getField_f(hitHeal, "percent", 2027596485, true) * 100));
						break;
					}
				
				case "buildingImmortality":
					{
						object immortality = haxe.lang.Runtime.getField(def, "buildingImmortality", 1366161799, true);
						effect = evtedor.battle.HeroAbilityEffect.BuildingImmortality((int)haxe.lang.Runtime.getField_f(immortality, "duration", 344854356, true));
						break;
					}
				
				case "crit":
					{
						object crit = haxe.lang.Runtime.getField(def, "crit", 1103559770, true);
						effect = evtedor.battle.HeroAbilityEffect.Crit(new evtedor.battle.CritStats((int)(haxe.lang.Runtime.getField_f(crit, "chance", 930254324, true) * 100), (int)(haxe.lang.Runtime.getField_f(crit, "percent", 2027596485, true) * 100)));
						break;
					}
				
				case "damageAttackSlow":
					{
						object damageAttackSlow = haxe.lang.Runtime.getField(def, "damageAttackSlow", 1557569336, true);
						effect = evtedor.battle.HeroAbilityEffect.DamageAttackSlow(new evtedor.battle.DamageAttackSlowStats((int)(haxe.lang.Runtime.getField_f(damageAttackSlow, "chance", 930254324, true) * 100), (int)(haxe.lang.Runtime.getField_f(damageAttackSlow, "percent", 2027596485, true) * 100), (int)haxe.lang.Runtime.getField_f(damageAttackSlow, "duration", 344854356, true), haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(damageAttackSlow, "stackable", 1619859682, true))));
						break;
					}
				
				case "damageMissChance":
					{
						object damageMissChance = haxe.lang.Runtime.getField(def, "damageMissChance", 115855199, true);
						effect = evtedor.battle.HeroAbilityEffect.DamageMissChance(new evtedor.battle.DamageMissChanceStats((int)(haxe.lang.Runtime.getField_f(damageMissChance, "chance", 930254324, true) * 100), (int)(haxe.lang.Runtime.getField_f(damageMissChance, "percent", 2027596485, true) * 100), (int)haxe.lang.Runtime.getField_f(damageMissChance, "duration", 344854356, true)));
						break;
					}
				
				case "damageStun":
					{
						object damageStun = haxe.lang.Runtime.getField(def, "damageStun", 874255689, true);
						effect = evtedor.battle.HeroAbilityEffect.DamageStun(new evtedor.battle.DamageStunStats((int)(haxe.lang.Runtime.getField_f(damageStun, "chance", 930254324, true) * 100), (int)haxe.lang.Runtime.getField_f(damageStun, "duration", 344854356, true)));
						break;
					}
				
				case "evasion":
					{
						object evasion = haxe.lang.Runtime.getField(def, "evasion", 1011239429, true);
						effect = evtedor.battle.HeroAbilityEffect.Evasion(new evtedor.battle.EvasionStats((int)(haxe.lang.Runtime.getField_f(evasion, "chance", 930254324, true) * 100), (int)(haxe.lang.Runtime.getField_f(evasion, "percent", 2027596485, true) * 100)));
						break;
					}
				
				case "hitHeal":
					{
						effect = evtedor.battle.HeroAbilityEffect.HitHeal((int)(haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(def, "hitHeal", 1519436059, true)) * 100));
						break;
					}
				
				case "militia":
					{
						object militia = haxe.lang.Runtime.getField(def, "militia", 623043091, true);
						effect = evtedor.battle.HeroAbilityEffect.Militia(new evtedor.battle.MilitiaStats((int)(haxe.lang.Runtime.getField_f(militia, "healthTreshold", 1574529383, true) * 100), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(militia, "unitId", 1670689663, true)), (int)haxe.lang.Runtime.getField_f(militia, "unitLevel", 1900420192, true), (int)haxe.lang.Runtime.getField_f(militia, "unitCount", 1229343659, true)));
						break;
					}
				
				case "reflectDamage":
					{
						object reflectDamage = haxe.lang.Runtime.getField(def, "reflectDamage", 2050675852, true);
						effect = evtedor.battle.HeroAbilityEffect.ReflectDamage(new evtedor.battle.ReflectDamageStats((int)(haxe.lang.Runtime.getField_f(reflectDamage, "chance", 930254324, true) * 100), (int)(haxe.lang.Runtime.getField_f(reflectDamage, "percent", 2027596485, true) * 100)));
						break;
					}
				
				case "resurrection":
					{
						object resurrection = haxe.lang.Runtime.getField(def, "resurrection", 360798471, true);
						effect = evtedor.battle.HeroAbilityEffect.Resurrection((int)(haxe.lang.Runtime.getField_f(resurrection, "selfHealPercent", 1270971985, true) * 100), (int)(haxe.lang.Runtime.getField_f(resurrection, "otherHealPercent", 861708685, true) * 100));
						break;
					}
				
				case "splash":
					{
						object splash = haxe.lang.Runtime.getField(def, "splash", 1066959207, true);
						effect = evtedor.battle.HeroAbilityEffect.Splash(new evtedor.battle.SplashStats((int)(haxe.lang.Runtime.getField_f(splash, "chance", 930254324, true) * 100), (int)haxe.lang.Runtime.getField_f(splash, "range", 1679795645, true) * 8 / 100, (int)(haxe.lang.Runtime.getField_f(splash, "percent", 2027596485, true) * 100)));
						break;
					}
				
				default:
					{
						// An unknown effect kind stops the whole conversion instead of being
						// skipped.
						throw new haxe.lang.HaxeException(haxe.lang.Runtime.concat("", "invalid choice"));
					}
				
				}
				// Each effect is stored under its table name, the same name that hero ability
				// lists and convertHeroAbilityEffectsState use.
				result.@set(name, (object)effect);
			}
			return result;
		}
	}
}
