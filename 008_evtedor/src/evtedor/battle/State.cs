/*
 * Holds and drives one battle simulation: a single live State, reachable through the static
 * instance, owns the map objects, attacker and defender units, squads, actions, energy, the clock
 * and a timer scheduler. Construction runs a fixed pipeline that turns an InitState description
 * and the Defs tables into attacker stats, Action objects, squads, map objects and defender
 * heroes, then applies environmental modifiers, hero skills and perks to each side. Callers create
 * it with init, drive it with update or advance in steps of 100 time units, issue player actions
 * through execute, and release it with done. Ending goes through endBattle, which schedules a
 * timeout whose callback receives the final figures. The reflective members expose the fields and
 * methods by name to the dynamic runtime.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle {
	/// <summary>
	/// Battle state and rules entry point. init refuses to build a second instance while
	/// State.instance is set, so only one battle is live at a time through init and done.
	/// </summary>
	public class State : HxObject {
		public static readonly int VERSION;
		/// <summary>
		/// The live battle. The constructor assigns it early, and it is cleared by done or by init
		/// when construction throws. init refuses to run while it is non-null.
		/// </summary>
		public static State instance;
		/// <summary>
		/// Maps each action name to a builder that makes its Action from the name, its ActionDef
		/// and its AbilStats. createActionMap rejects any action name that has no entry here.
		/// </summary>
		public static haxe.ds.StringMap actionCtors;
		public static int CHAIN_DESTROY_BUILDING_DELAY;
		public IEventHandler eventHandler;
		public Defs defs;
		public string mapId;
		/// <summary>
		/// Current simulation time. It starts at 0 and advance raises it in whole steps of 100.
		/// </summary>
		public int time;
		/// <summary>
		/// Time at which the pending end-of-battle callback fires: the time endBattle ran, plus the
		/// mode's delay, plus 500.
		/// </summary>
		public int endTime;
		/// <summary>
		/// Squads in the same order as desc.squads, so index i here matches stats.squads[i] and the
		/// i-th description.
		/// </summary>
		public haxe.root.Array squads;
		/// <summary>
		/// Maps a squad's external id to its index in squads. createSquads fills it and
		/// getSquadIndex reads it.
		/// </summary>
		public haxe.ds.IntMap squadIds;
		public OccupancyMap occupancy;
		public ObjectCollection objects;
		public UnitCollection attackers;
		public UnitCollection defenders;
		public haxe.ds.StringMap defenderHeroes;
		public int energyGainBonus;
		public int nextFxId;
		/// <summary>
		/// Seeded from desc.seed at construction.
		/// </summary>
		public int random;
		public evtedor.battle.modes.Mode mode;
		public haxe.ds.StringMap actions;
		/// <summary>
		/// Energy in raw units. getEnergy and getActionCost report values divided by 100, while
		/// changeEnergy and isEnoughEnergy work directly in raw units.
		/// </summary>
		protected int energy;
		/// <summary>
		/// Set through setHq, which refuses a second assignment. The constructor reads
		/// hq.stats.health once the map objects are initialised.
		/// </summary>
		public evtedor.battle.entities.objects.HQ hq;
		/// <summary>
		/// HQ damage dealt by each damageHqForDestroyedBuilding call. It is computed once in the
		/// constructor by calculatePerBuildingHqDamage.
		/// </summary>
		public int perBuildingHqDamage;
		public bool retreat;
		/// <summary>
		/// Pending end-of-battle timeout, or null when no ending is scheduled. endBattle, winBattle
		/// and cancelEndBattle read and clear it.
		/// </summary>
		public evtedor.battle._Scheduler.TimeoutEvent endTimeout;
		/// <summary>
		/// Outcome of the scheduled ending, true for a win. It lets a later victory replace a
		/// pending defeat in endBattle.
		/// </summary>
		public bool endResult;
		/// <summary>
		/// Final outcome. While it is null the battle is still running. Once it is set, advance
		/// stops stepping, winBattle does nothing and endBattle throws.
		/// </summary>
		public ProcessResult result;
		/// <summary>
		/// Building damage already present when construction finished. endBattle subtracts it, so
		/// only damage dealt during this battle is reported.
		/// </summary>
		public double initialDamageDone;
		public bool killSquadsOnLose;
		/// <summary>
		/// Timer queue advanced on each step by advance. addTimeout, clearTimeout, the
		/// end-of-battle logic and chainDestroyBuildings all schedule through it.
		/// </summary>
		public evtedor.battle.effects.SimpleStackableEffectFactory scheduler;
		/// <summary>
		/// Created lazily by addArtilleryBoost. It stays null until the first boost is added, so
		/// readers must allow for null.
		/// </summary>
		public haxe.root.Array artilleryBoost;
		public int medkitArmor;
		public int freezeArmorReduction;
		public int paratroopsHealthBonusPercent;
		/// <summary>
		/// Created lazily by addParatroopsDamageAttackSlow. It stays null until the first entry is
		/// added.
		/// </summary>
		public haxe.root.Array paratroopsDamageAttackSlow;
		public evtedor.battle.actions.EnrageBoost enrageBoost;
		/// <summary>
		/// Shared id counter for map objects, defender heroes and anything calling createEntityId.
		/// It restarts at 0 in each constructed battle, so ids are unique within one battle only.
		/// </summary>
		public int nextUnitId;

		/// <summary>
		/// Builds an instance without running any setup, so every field keeps its default value.
		/// </summary>
		public State(EmptyObject empty) {
		}
		
		/// <summary>
		/// Runs the full setup in __hx_ctor_rambo_battle_State. init wraps this constructor with
		/// the singleton check and the cleanup on failure.
		/// </summary>
		public State(Defs defs, InitState desc, IEventHandler handler) {
			unchecked {
				State.__hx_ctor_rambo_battle_State(this, defs, desc, handler);
			}
		}

		/// <summary>
		/// Registers one builder per action name. Each builder object is created once and cached in
		/// its class's __hx_current field, so later class loads and lookups reuse the same object.
		/// </summary>
		static State() {
			unchecked {
				State.VERSION = 85;
				haxe.ds.StringMap ctors = new haxe.ds.StringMap();
				ctors.@set("deploy", State_Anon_210__Fun.__hx_current ?? (State_Anon_210__Fun.__hx_current = new State_Anon_210__Fun()));
				ctors.@set("deployMark", State_Anon_211__Fun.__hx_current ?? (State_Anon_211__Fun.__hx_current = new State_Anon_211__Fun()));
				ctors.@set("retreat", State_Anon_212__Fun.__hx_current ?? (State_Anon_212__Fun.__hx_current = new State_Anon_212__Fun()));
				ctors.@set("artillery", State_Anon_213__Fun.__hx_current ?? (State_Anon_213__Fun.__hx_current = new State_Anon_213__Fun()));
				ctors.@set("flare", State_Anon_214__Fun.__hx_current ?? (State_Anon_214__Fun.__hx_current = new State_Anon_214__Fun()));
				ctors.@set("napalm", State_Anon_215__Fun.__hx_current ?? (State_Anon_215__Fun.__hx_current = new State_Anon_215__Fun()));
				ctors.@set("enrage", State_Anon_216__Fun.__hx_current ?? (State_Anon_216__Fun.__hx_current = new State_Anon_216__Fun()));
				ctors.@set("medkit", State_Anon_217__Fun.__hx_current ?? (State_Anon_217__Fun.__hx_current = new State_Anon_217__Fun()));
				ctors.@set("freeze", State_Anon_218__Fun.__hx_current ?? (State_Anon_218__Fun.__hx_current = new State_Anon_218__Fun()));
				ctors.@set("smoke", State_Anon_219__Fun.__hx_current ?? (State_Anon_219__Fun.__hx_current = new State_Anon_219__Fun()));
				ctors.@set("paratroops", State_Anon_220__Fun.__hx_current ?? (State_Anon_220__Fun.__hx_current = new State_Anon_220__Fun()));
				State.actionCtors = ctors;
				State.CHAIN_DESTROY_BUILDING_DELAY = 100;
			}
		}
		
		/// <summary>
		/// Performs setup in a fixed order, and later steps read what earlier ones produced.
		/// Reordering calls here changes which modifiers exist when stats, actions or collections
		/// are built.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_State(State self, Defs defs, InitState desc, IEventHandler handler) {
			unchecked {
				self.paratroopsHealthBonusPercent = 0;
				self.freezeArmorReduction = 0;
				self.medkitArmor = 0;
				self.scheduler = new evtedor.battle.effects.SimpleStackableEffectFactory();
				self.result = null;
				self.endResult = false;
				self.endTimeout = null;
				self.retreat = false;
				self.nextFxId = 0;
				// Published before anything else is built, so code called during setup can reach
				// this battle through State.instance. init resets it if a later step throws.
				State.instance = self;
				self.eventHandler = handler;
				self.defs = defs;
				self.mapId = desc.mapId;
				self.nextUnitId = 0;
				self.time = 0;
				self.random = desc.seed;
				// Resets static state that may remain from an earlier battle. Effect source ids
				// start again at 1, and no old damage-slow sources carry over.
				evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId = 1;
				DamageAttackSlowStats.effectSources = null;
				self.killSquadsOnLose = desc.killSquadsOnLose;
				self.mode = new evtedor.battle.modes.NormalMode();
				// Attacker pipeline: empty per-squad stats, then abilities from desc.actions, then
				// the Action objects, then environmental, hero-skill and perk modifiers, and
				// finally unit initialisation and squad creation. Squads are built only after
				// every modifier has been applied to stats.
				AttackerMods stats = self.createEmptyStats(desc);
				self.fillRootAbils(stats, desc);
				self.actions = self.createActionMap(stats, desc, defs);
				self.applyModifiersFromAttackType(stats, desc, defs);
				self.applyHeroSkills(stats, desc, defs);
				self.putAttackerPerksToStats(stats, desc.attackerPerks, defs);
				self.initUnitStatesInSquads(stats.squads, desc.squads);
				self.createSquads(stats.squads, desc.squads);
				// The map is looked up by mapId, and its contour bounds occupancy, execute and
				// isValidActionPos.
				self.occupancy = new OccupancyMap(((MapDef) ((haxe.ds.StringMap) (object) defs.maps).@get(self.mapId)).contour);
				evtedor.battle.entities.MapObject[] mapObjects = new evtedor.battle.entities.MapObject[desc.objects.length];
				int objIndex = 0;
				int objCount = desc.objects.length;
				while (objIndex < objCount) {
					int i = objIndex++;
					ObjectState objDesc = (ObjectState) desc.objects.__get(i);
					// Each object is built through its def's ctor and takes the next shared id. An
					// unknown def name throws an exception that quotes that name.
					MapObjectDef objDef = (MapObjectDef) ((haxe.ds.StringMap) (object) defs.objects).@get(objDesc.def);
					if (objDef == null) {
						throw HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("invalid object def '", objDesc.def), "'"));
					}
					// The ctor returns the object, and mapObjects keeps the description order.
					mapObjects[i] = (evtedor.battle.entities.MapObject) objDef.ctor.__hx_invoke3_o(0d, objDef, 0d, objDesc, self.nextUnitId++, haxe.lang.Runtime.undefined);
				}
				self.objects = new ObjectCollection(mapObjects);
				self.attackers = new UnitCollection(256);
				self.defenders = new UnitCollection(32);
				self.energy = desc.energy;
				self.energyGainBonus = stats.energyGainBoost;
				// Defender heroes go into defenders first. At this point the collection holds
				// exactly the heroes in desc.heroes order, which applyDefenterHeroSkills relies on
				// when it pairs units and descriptions by index.
				self.defenderHeroes = self.createDefenderHeroes(desc, defs);
				UnitCollection defendersColl = self.defenders;
				// Rebuilds the defenders' tree from the units added so far, so the heroes are in
				// it before defender-side modifiers run.
				defendersColl.tree.build(defendersColl.units, defendersColl.count);
				self.applyDefenseModifiers(desc, defs);
				self.applyDefenterHeroSkills(self.defenders, desc.heroes, defs);
				self.applyDefenterPerks(desc.defenderPerks, defs);
				// Actions receive their levels from desc.actions only after every attacker
				// modifier has been applied.
				self.initActions(desc.actions);
				// Objects are initialised only after all of them exist. The HQ must be set by the
				// end of this step, because the next lines read hq.stats.health and a null hq
				// would throw.
				self.initMapObjects(mapObjects);
				int buildingCount = self.getBuildingsCount(mapObjects);
				self.perBuildingHqDamage = State.calculatePerBuildingHqDamage(self.hq.stats.health, buildingCount);
				// Snapshot of building damage present at the start, taken after every object is
				// initialised and modified.
				self.initialDamageDone = self.getDamageDone();
			}
		}

		/// <summary>
		/// Takes the smaller of 70% of HQ health spread over the buildings and 20% of HQ health,
		/// then truncates. With hqHealth 1000 and 5 buildings, 1000 × 70/500 = 140 against a cap of
		/// 200, giving 140. With 2 buildings the first term is 350, so the cap of 200 applies. With
		/// 0 buildings the double division gives infinity, and the 20% cap applies again.
		/// </summary>
		public static int calculatePerBuildingHqDamage(int hqHealth, int buildingCount) {
			unchecked {
				return (int) System.Math.Min(hqHealth * (70.0 / (100 * buildingCount)), hqHealth * 0.2);
			}
		}

		/// <summary>
		/// Creates the one live battle. It throws if a battle is already live. If construction
		/// throws, it stores the exception for the runtime, clears instance so init can be called
		/// again, and rethrows.
		/// </summary>
		public static State init(Defs defs, InitState desc, IEventHandler handler) {
			unchecked {
				if (State.instance != null) {
					throw HaxeException.wrap("already initialized!");
				}
				try {
					new State(defs, desc, handler);
				}
				catch (System.Exception e) {
					haxe.lang.Exceptions.exception = e;
					State.instance = null;
					throw;
				}
				// The constructor published itself in instance, so this is the newly built State.
				return State.instance;
			}
		}

		/// <summary>
		/// Returns 0, 1, 2 and so on, and each call uses up one id.
		/// </summary>
		public int generateFxId() {
			unchecked {
				return this.nextFxId++;
			}
		}

		public evtedor.battle.effects.SimpleStackableEffectFactory getStackableEffectFactory() {
			unchecked {
				return this.scheduler;
			}
		}

		/// <summary>
		/// Creates the list on first use and then appends. Entries accumulate for the whole battle.
		/// </summary>
		public void addParatroopsDamageAttackSlow(DamageAttackSlowStats stats) {
			unchecked {
				if (this.paratroopsDamageAttackSlow == null) {
					this.paratroopsDamageAttackSlow = new haxe.root.Array(new object[0]);
				}
				this.paratroopsDamageAttackSlow.push(stats);
			}
		}

		/// <summary>
		/// Creates the list on first use and then appends. Every added boost is kept.
		/// </summary>
		public void addArtilleryBoost(evtedor.battle.actions.ArtilleryBoostStats stats) {
			unchecked {
				if (this.artilleryBoost == null) {
					this.artilleryBoost = new haxe.root.Array(new object[0]);
				}
				this.artilleryBoost.push(stats);
			}
		}

		/// <summary>
		/// Converts a squad's external id to its index in squads. An id that createSquads did not
		/// register throws with that id in the message.
		/// </summary>
		public int getSquadIndex(int squadId) {
			unchecked {
				object index = this.squadIds.@get(squadId);
				if (index == null) {
					throw HaxeException.wrap(haxe.lang.Runtime.concat("invalid squad id: ", haxe.lang.Runtime.toString(squadId)));
				}
				return haxe.lang.Runtime.toInt(index);
			}
		}

		/// <summary>
		/// Builds one empty SquadStats per squad description, in the same order, and fills only the
		/// base UnitStats. A hero entry is added only when the squad has a hero with health above
		/// 0, a unit entry only when def is set, and one entry per spawned-unit name. Levels and
		/// modifiers are applied later in the constructor.
		/// </summary>
		public AttackerMods createEmptyStats(InitState desc) {
			unchecked {
				AttackerMods stats = new AttackerMods();
				stats.squads = new SquadStats[desc.squads.length];
				stats.abils = new haxe.ds.StringMap();
				int squadIndex = 0;
				int squadCount = desc.squads.length;
				while (squadIndex < squadCount) {
					int i = squadIndex++;
					SquadState squadDesc = (SquadState) desc.squads.__get(i);
					stats.squads[i] = new SquadStats();
					// A hero with health 0 or less gets no stats, so hero skills and hero init
					// skip it later.
					if (squadDesc.hero != null && squadDesc.hero.health > 0) {
						string path = squadDesc.hero.def;
						UnitDef def = (UnitDef) ((haxe.ds.StringMap) (object) this.defs.heroes).@get(squadDesc.hero.def);
						stats.squads[i].hero = new UnitStats(path, def);
					}
					if (squadDesc.def != null) {
						string path1 = squadDesc.def;
						UnitDef def1 = (UnitDef) ((haxe.ds.StringMap) (object) this.defs.units).@get(squadDesc.def);
						stats.squads[i].unit = new UnitStats(path1, def1);
					}
					// Only the names are used here. The levels stored in spawnedUnits are applied
					// in initUnitStatesInSquads.
					if (squadDesc.spawnedUnits != null) {
						stats.squads[i].spawnedUnits = new haxe.ds.StringMap();
						object key = new haxe.ds._StringMap.StringMapKeyIterator((haxe.ds.StringMap) (object) squadDesc.spawnedUnits);
						while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(key, "hasNext", 407283053, null))) {
							string path2 = haxe.lang.Runtime.toString(haxe.lang.Runtime.callField(key, "next", 1224901875, null));
							UnitDef def2 = (UnitDef) ((haxe.ds.StringMap) (object) this.defs.units).@get(path2);
							((haxe.ds.StringMap) (object) stats.squads[i].spawnedUnits).@set(path2, new UnitStats(path2, def2));
						}
					}
				}
				return stats;
			}
		}

		/// <summary>
		/// Adds one AbilStats per action in desc.actions whose level is 0 or more. A negative level
		/// leaves the action out entirely. Cast counts come from desc.actionCastCount when it has
		/// an entry for that action, and otherwise from a new empty IntMap, so the AbilStats never
		/// receives a null cast-count map.
		/// </summary>
		public void fillRootAbils(AttackerMods stats, InitState desc) {
			unchecked {
				haxe.ds.StringMap actions = (haxe.ds.StringMap) (object) desc.actions;
				object key = new haxe.ds._StringMap.StringMapKeyIterator(actions);
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(key, "hasNext", 407283053, null))) {
					string path = haxe.lang.Runtime.toString(haxe.lang.Runtime.callField(key, "next", 1224901875, null));
					object o = actions.@get(path);
					if (haxe.lang.Runtime.toInt(o) < 0) {
						continue;
					}
					haxe.ds.StringMap castCounts = (haxe.ds.StringMap) (object) desc.actionCastCount;
					haxe.ds.IntMap castCount = (castCounts != null && castCounts.exists(path)) ? (haxe.ds.IntMap) castCounts.@get(path) : new haxe.ds.IntMap();
					stats.abils.@set(path, new AbilStats(haxe.lang.Runtime.toInt(o), castCount));
				}
			}
		}

		/// <summary>
		/// For each squad whose hero is alive and has skills, applies every effect of every skill
		/// to the stats. powers, durations and ranges are read in parallel with the skill's effects
		/// list, so effect k uses entry k of each list. The squad index is passed on so the effect
		/// can affect that squad.
		/// </summary>
		public virtual void applyHeroSkills(AttackerMods stats, InitState desc, Defs defs) {
			unchecked {
				int squadCounter = 0;
				int squadCount = desc.squads.length;
				while (squadCounter < squadCount) {
					int squadIndex = squadCounter++;
					SquadState squadDesc = (SquadState) desc.squads.__get(squadIndex);
					if (squadDesc.hero != null && squadDesc.hero.health > 0 && squadDesc.hero.skills != null) {
						((haxe.ds.StringMap) (object) defs.heroes).@get(squadDesc.hero.def);
						int skillCounter = 0;
						int skillCount = squadDesc.hero.skills.length;
						while (skillCounter < skillCount) {
							int index = skillCounter++;
							HeroSkillState skillDesc = (HeroSkillState) squadDesc.hero.skills.__get(index);
							evtedor.battle.skills.SkillDef skillDef = (evtedor.battle.skills.SkillDef) ((haxe.ds.StringMap) (object) defs.skills).@get(skillDesc.def);
							int effectCounter = 0;
							int effectCount = ((System.Array) skillDef.effects).Length;
							while (effectCounter < effectCount) {
								int effectIndex = effectCounter++;
								evtedor.battle.skills.SkillEffectDef effect = skillDef.effects[effectIndex];
								int power = haxe.lang.Runtime.toInt(skillDesc.powers.__get(effectIndex));
								double duration = haxe.lang.Runtime.toDouble(skillDesc.durations.__get(effectIndex));
								int range = haxe.lang.Runtime.toInt(skillDesc.ranges.__get(effectIndex));
								effect.applyAttacker(squadIndex, power, stats, duration, range);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies each environmental attack modifier to the attacker stats with squad index -1,
		/// not tied to one squad. The modifier's powers, durations and ranges line up with the
		/// skill's effects by index, and the code reads durations and ranges without any length
		/// check.
		/// </summary>
		public virtual void applyModifiersFromAttackType(AttackerMods stats, InitState desc, Defs defs) {
			unchecked {
				EnvironmentalModifiers envMod = desc.environmentalModifiers;
				if (envMod != null) {
					haxe.root.Array attackMods = envMod.attack;
					int modIndex = 0;
					int modCount = attackMods.length;
					while (modIndex < modCount) {
						HeroSkillState envAttackMod = (HeroSkillState) attackMods.__get(modIndex++);
						evtedor.battle.skills.SkillDef skillDef = (evtedor.battle.skills.SkillDef) ((haxe.ds.StringMap) (object) defs.skills).@get(envAttackMod.def);
						int effectCounter = 0;
						int effectCount = ((System.Array) skillDef.effects).Length;
						while (effectCounter < effectCount) {
							int index = effectCounter++;
							evtedor.battle.skills.SkillEffectDef effect = skillDef.effects[index];
							int power = haxe.lang.Runtime.toInt(envAttackMod.powers.__get(index));
							double duration = haxe.lang.Runtime.toDouble(envAttackMod.durations.__get(index));
							int range = haxe.lang.Runtime.toInt(envAttackMod.ranges.__get(index));
							effect.applyAttacker(-1, power, stats, duration, range);
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies environmental defense modifiers through applyDefenderGlobal, then applies the
		/// listed defense hero-ability effects as global building effects. The constructor calls it
		/// after the defender heroes exist and before their own skills are applied.
		/// </summary>
		public virtual void applyDefenseModifiers(InitState desc, Defs defs) {
			unchecked {
				EnvironmentalModifiers envMod = desc.environmentalModifiers;
				if (envMod != null) {
					haxe.root.Array defenseMods = envMod.defense;
					int modIndex = 0;
					int modCount = defenseMods.length;
					while (modIndex < modCount) {
						HeroSkillState envDefMod = (HeroSkillState) defenseMods.__get(modIndex++);
						evtedor.battle.skills.SkillDef skillDef = (evtedor.battle.skills.SkillDef) ((haxe.ds.StringMap) (object) defs.skills).@get(envDefMod.def);
						int effectCounter = 0;
						int effectCount = ((System.Array) skillDef.effects).Length;
						while (effectCounter < effectCount) {
							int index = effectCounter++;
							evtedor.battle.skills.SkillEffectDef effect = skillDef.effects[index];
							int power = haxe.lang.Runtime.toInt(envDefMod.powers.__get(index));
							// Unlike the attack side, durations and ranges here may be missing or
							// shorter than the effect list. A missing entry becomes 0, so a
							// modifier that has only powers still applies.
							double duration = (envDefMod.durations != null && envDefMod.durations.length > index) ? haxe.lang.Runtime.toDouble(envDefMod.durations.__get(index)) : 0.0;
							int range = (envDefMod.ranges != null && envDefMod.ranges.length > index) ? haxe.lang.Runtime.toInt(envDefMod.ranges.__get(index)) : 0;
							effect.applyDefenderGlobal(power, duration, range);
						}
					}
					haxe.root.Array defenseAbilities = envMod.defenseAbilities;
					int abilityIndex = 0;
					int abilityCount = defenseAbilities.length;
					while (abilityIndex < abilityCount) {
						// Each entry in defenseAbilities is a name looked up in
						// heroAbilityEffects.
						HeroAbilitiesApplyer.applyAbilityEffectBuildingGlobal((HeroAbilityEffect) ((haxe.ds.StringMap) (object) defs.heroAbilityEffects).@get(haxe.lang.Runtime.toString(defenseAbilities.__get(abilityIndex++))));
					}
				}
			}
		}

		/// <summary>
		/// Each perk name is a skill name, and its stored value becomes the power of every effect.
		/// Each effect is applied with squad index -1, zero duration and zero range.
		/// </summary>
		public virtual void putAttackerPerksToStats(AttackerMods stats, haxe.ds.StringMap attackerPerks, Defs defs) {
			unchecked {
				object key = new haxe.ds._StringMap.StringMapKeyIterator(attackerPerks);
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(key, "hasNext", 407283053, null))) {
					string path = haxe.lang.Runtime.toString(haxe.lang.Runtime.callField(key, "next", 1224901875, null));
					object num = attackerPerks.@get(path);
					int effectIndex = 0;
					evtedor.battle.skills.SkillEffectDef[] effects = ((evtedor.battle.skills.SkillDef) ((haxe.ds.StringMap) (object) defs.skills).@get(path)).effects;
					while (effectIndex < ((System.Array) effects).Length) {
						effects[effectIndex++].applyAttacker(-1, haxe.lang.Runtime.toInt(num), stats, 0.0, 0);
					}
				}
			}
		}

		/// <summary>
		/// Same scheme as the attacker perks. The stored value is the power of every effect of the
		/// named skill, applied defender-wide with zero duration and zero range.
		/// </summary>
		public void applyDefenterPerks(haxe.ds.StringMap defenderPerks, Defs defs) {
			unchecked {
				object key = new haxe.ds._StringMap.StringMapKeyIterator(defenderPerks);
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(key, "hasNext", 407283053, null))) {
					string path = haxe.lang.Runtime.toString(haxe.lang.Runtime.callField(key, "next", 1224901875, null));
					int effectIndex = 0;
					evtedor.battle.skills.SkillEffectDef[] effects = ((evtedor.battle.skills.SkillDef) ((haxe.ds.StringMap) (object) defs.skills).@get(path)).effects;
					while (effectIndex < ((System.Array) effects).Length) {
						effects[effectIndex++].applyDefenderGlobal(haxe.lang.Runtime.toInt(defenderPerks.@get(path)), 0.0, 0);
					}
				}
			}
		}

		/// <summary>
		/// Initialises the stats built by createEmptyStats. The unit uses the squad's level, the
		/// hero uses its description plus the already-initialised unit stats, and each spawned unit
		/// uses the level stored under its name in desc.spawnedUnits. statSquads and descSquads
		/// must share indices.
		/// </summary>
		public void initUnitStatesInSquads(SquadStats[] statSquads, haxe.root.Array descSquads) {
			unchecked {
				int squadCounter = 0;
				int squadCount = descSquads.length;
				while (squadCounter < squadCount) {
					int squadIndex = squadCounter++;
					SquadState squadDesc = (SquadState) descSquads.__get(squadIndex);
					SquadStats statSquad = statSquads[squadIndex];
					if (statSquad.unit != null) {
						// The unit is initialised before the hero because initHero receives
						// statSquad.unit.
						statSquad.unit.initUnit(squadDesc.level);
					}
					if (statSquad.hero != null) {
						statSquad.hero.initHero(squadDesc.hero, statSquad.unit);
					}
					if (statSquad.spawnedUnits != null) {
						UnitDef unitDef = (UnitDef) ((haxe.ds.StringMap) (object) this.defs.units).@get(squadDesc.def);
						((haxe.ds.IntMap) (object) unitDef.levels).@get(squadDesc.level);
						object key = new haxe.ds._StringMap.StringMapKeyIterator((haxe.ds.StringMap) (object) statSquad.spawnedUnits);
						while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(key, "hasNext", 407283053, null))) {
							string path = haxe.lang.Runtime.toString(haxe.lang.Runtime.callField(key, "next", 1224901875, null));
							((UnitStats) ((haxe.ds.StringMap) (object) statSquad.spawnedUnits).@get(path)).initUnit(haxe.lang.Runtime.toInt(((haxe.ds.StringMap) (object) squadDesc.spawnedUnits).@get(path)));
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds an Action for each ability in stats.abils, keyed by action name. It runs before
		/// the modifiers in the constructor but after fillRootAbils has filled abils.
		/// </summary>
		public haxe.ds.StringMap createActionMap(AttackerMods stats, InitState desc, Defs defs) {
			unchecked {
				haxe.ds.StringMap newActions = new haxe.ds.StringMap();
				object key = new haxe.ds._StringMap.StringMapKeyIterator(stats.abils);
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(key, "hasNext", 407283053, null))) {
					string path = haxe.lang.Runtime.toString(haxe.lang.Runtime.callField(key, "next", 1224901875, null));
					// Skips any ability whose level in desc.actions is negative, matching the
					// filter in fillRootAbils.
					if (haxe.lang.Runtime.toInt(((haxe.ds.StringMap) (object) desc.actions).@get(path)) < 0) {
						continue;
					}
					AbilStats abilStats = (AbilStats) stats.abils.@get(path);
					ActionDef def = (ActionDef) ((haxe.ds.StringMap) (object) defs.actions).@get(path);
					// An action needs both a def and a registered builder. A name that lacks
					// either one stops construction with an exception naming it.
					if (def == null) {
						throw HaxeException.wrap(haxe.lang.Runtime.concat("No def for action ", path));
					}
					haxe.lang.Function ctor = (haxe.lang.Function) ((haxe.ds.StringMap) (object) State.actionCtors).@get(path);
					if (ctor == null) {
						throw HaxeException.wrap(haxe.lang.Runtime.concat("Unknown action ", path));
					}
					// The builder receives the action name, its def, and the AbilStats object
					// stored in stats.abils under that name.
					newActions.@set(path, (evtedor.battle.actions.Action) ctor.__hx_invoke3_o(0.0, path, 0.0, def, 0.0, abilStats));
				}
				return newActions;
			}
		}

		/// <summary>
		/// Rebuilds squads and squadIds from scratch. Each Squad gets its index, its description
		/// and its stats. If an id appears twice, squadIds maps it to the later index while both
		/// squads stay in the array.
		/// </summary>
		public void createSquads(SquadStats[] statSquads, haxe.root.Array descSquads) {
			unchecked {
				this.squadIds = new haxe.ds.IntMap();
				this.squads = new haxe.root.Array();
				int squadCounter = 0;
				int squadCount = descSquads.length;
				while (squadCounter < squadCount) {
					int i = squadCounter++;
					this.squadIds.@set(((SquadState) descSquads.__get(i)).id, i);
					this.squads.__set(i, new Squad(i, (SquadState) descSquads.__get(i), statSquads[i]));
				}
			}
		}

		/// <summary>
		/// Builds each defender hero from desc.heroes, gives it the next shared id, and adds it to
		/// both the returned map and defenders. Tile coordinates become centred fine coordinates:
		/// tile x 3 gives 3 × 8 + 4 = 28.
		/// </summary>
		public haxe.ds.StringMap createDefenderHeroes(InitState desc, Defs defs) {
			unchecked {
				haxe.ds.StringMap defenderHeroes = new haxe.ds.StringMap();
				int heroIndex = 0;
				int heroCount = desc.heroes.length;
				while (heroIndex < heroCount) {
					HeroState heroDesc = (HeroState) desc.heroes.__get(heroIndex++);
					UnitDef def = (UnitDef) ((haxe.ds.StringMap) (object) defs.heroes).@get(heroDesc.def);
					int x = heroDesc.x * 8 + 4;
					int y = heroDesc.y * 8 + 4;
					UnitStats stats = new UnitStats(heroDesc.def, def);
					stats.initDefenderHero(heroDesc, x, y);
					// savedHealth is in hundredths of a percent of full health, and -1 passes
					// through unchanged. With savedHealth 5000 and full health 800, the hero
					// starts at 800 × 0.5 = 400.
					int health = (heroDesc.savedHealth == -1) ? -1 : (int) (stats.health * (heroDesc.savedHealth / 10000.0));
					evtedor.battle.entities.Unit hero = (evtedor.battle.entities.Unit) def.ctor.__hx_invokeDynamic(new object[]{def, x, y, null, this.nextUnitId++, stats, health, null});
					// The map is keyed by heroId. A repeated heroId replaces the map entry, but
					// both heroes stay in defenders.
					defenderHeroes.@set(heroDesc.heroId, hero);
					this.defenders.@add(hero);
				}
				return defenderHeroes;
			}
		}

		/// <summary>
		/// Pairs defenders.units[i] with defenterHeroes[i] by position, so it depends on defenders
		/// holding only the heroes added by createDefenderHeroes, in the same order. Heroes without
		/// skills are skipped, but the index still advances, which keeps the pairing aligned.
		/// </summary>
		public void applyDefenterHeroSkills(UnitCollection defenders, haxe.root.Array defenterHeroes, Defs defs) {
			unchecked {
				int index = 0;
				int unitCount = defenders.count;
				evtedor.battle.entities.Unit[] units = defenders.units;
				int unitIndex = 0;
				while (unitIndex < unitCount) {
					evtedor.battle.entities.Unit hero = units[unitIndex++];
					HeroState heroDesc = (HeroState) defenterHeroes.__get(index++);
					if (heroDesc.skills != null) {
						int skillIndex = 0;
						int skillCount = heroDesc.skills.length;
						while (skillIndex < skillCount) {
							HeroSkillState skillDesc = (HeroSkillState) heroDesc.skills.__get(skillIndex++);
							evtedor.battle.skills.SkillDef skillDef = (evtedor.battle.skills.SkillDef) ((haxe.ds.StringMap) (object) defs.skills).@get(skillDesc.def);
							int effectCounter = 0;
							int effectCount = ((System.Array) skillDef.effects).Length;
							while (effectCounter < effectCount) {
								int effectIndex = effectCounter++;
								evtedor.battle.skills.SkillEffectDef effect = skillDef.effects[effectIndex];
								int power = haxe.lang.Runtime.toInt(skillDesc.powers.__get(effectIndex));
								double duration = haxe.lang.Runtime.toDouble(skillDesc.durations.__get(effectIndex));
								int range = haxe.lang.Runtime.toInt(skillDesc.ranges.__get(effectIndex));
								// Each effect is applied twice: once to the area around the hero's
								// position within its effectRange, and once to the hero itself,
								// both with the same power.
								effect.applyDefender(hero.posX, hero.posY, heroDesc.effectRange, power, duration, range);
								effect.applySelf(hero, power);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Calls init on every object, in array order, after all objects exist.
		/// </summary>
		public void initMapObjects(evtedor.battle.entities.MapObject[] mapObjects) {
			unchecked {
				int index = 0;
				while (index < ((System.Array) mapObjects).Length) {
					mapObjects[index++].init();
				}
			}
		}

		/// <summary>
		/// Counts Building instances starting from -1, so the result is one less than their number:
		/// 6 buildings give 5, and none gives -1.
		/// </summary>
		public int getBuildingsCount(evtedor.battle.entities.MapObject[] mapObjects) {
			unchecked {
				int buildingCount = -1;
				int index = 0;
				while (index < ((System.Array) mapObjects).Length) {
					if ((object) mapObjects[index++] is evtedor.battle.entities.Building) {
						buildingCount++;
					}
				}
				return buildingCount;
			}
		}

		/// <summary>
		/// Calls init on every created Action with its level from actionLevels. Only actions
		/// present in the map are visited, so actions skipped for a negative level never get here.
		/// </summary>
		public void initActions(haxe.ds.StringMap actionLevels) {
			unchecked {
				object key = new haxe.ds._StringMap.StringMapKeyIterator(this.actions);
				while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(key, "hasNext", 407283053, null))) {
					string path = haxe.lang.Runtime.toString(haxe.lang.Runtime.callField(key, "next", 1224901875, null));
					int level = haxe.lang.Runtime.toInt(actionLevels.@get(path));
					((evtedor.battle.actions.Action) this.actions.@get(path)).init(level);
				}
			}
		}

		/// <summary>
		/// Accepts the HQ once. A second call throws instead of replacing it.
		/// </summary>
		public void setHq(evtedor.battle.entities.objects.HQ hq) {
			unchecked {
				if (this.hq != null) {
					throw HaxeException.wrap("HQ is already set!");
				}
				this.hq = hq;
			}
		}

		/// <summary>
		/// Deals the precomputed per-building share of damage to the HQ. It does nothing while no
		/// HQ is set.
		/// </summary>
		public void damageHqForDestroyedBuilding() {
			unchecked {
				if (this.hq != null) {
					this.hq.takeDamage(this.perBuildingHqDamage, -1, null);
				}
			}
		}

		public evtedor.battle._Scheduler.TimeoutEvent addTimeout(int at, haxe.lang.Function fn) {
			unchecked {
				return this.scheduler.addTimeout(at, fn);
			}
		}

		public void clearTimeout(evtedor.battle._Scheduler.TimeoutEvent id) {
			unchecked {
				this.scheduler.clearTimeout(id);
			}
		}

		/// <summary>
		/// Draws from the same counter used for map objects and defender heroes, so new entities
		/// never reuse their ids within this battle.
		/// </summary>
		public int createEntityId() {
			unchecked {
				return this.nextUnitId++;
			}
		}

		public void addAttacker(evtedor.battle.entities.Unit unit) {
			unchecked {
				this.attackers.@add(unit);
			}
		}

		public void addDefender(evtedor.battle.entities.Unit unit) {
			unchecked {
				this.defenders.@add(unit);
			}
		}

		public virtual ProcessResult getResult() {
			unchecked {
				return this.result;
			}
		}

		/// <summary>
		/// Releases the singleton so a new battle can be created with init. It throws if no battle
		/// is live.
		/// </summary>
		public virtual void done() {
			unchecked {
				if (State.instance == null) {
					throw HaxeException.wrap("not initialized!");
				}
				State.instance = null;
			}
		}

		/// <summary>
		/// Tells the mode about the requested time before any stepping happens, then advances the
		/// simulation.
		/// </summary>
		public virtual void update(int till) {
			unchecked {
				this.mode.updating(till);
				this.advance(till);
			}
		}

		/// <summary>
		/// Steps the simulation in fixed 100-unit ticks up to till. Any remainder under 100 is kept
		/// for the next call. From time 0 with till 350, it runs ticks at 100, 200 and 300. A later
		/// call with till 400 then runs the tick at 400.
		/// </summary>
		public virtual void advance(int till) {
			unchecked {
				while ((till - this.time) >= 100) {
					// Checked before each tick, so once a result appears the clock stops even if
					// time remains.
					if (this.result != null) {
						break;
					}
					// Each tick updates attackers, then defenders, then objects, then the mode,
					// then scheduled timeouts, all at the new time.
					this.time += 100;
					this.attackers.update(this.time);
					this.defenders.update(this.time);
					this.objects.update();
					this.mode.update(this.time);
					this.scheduler.update(this.time);
				}
			}
		}

		public bool isBattleFinished() {
			unchecked {
				return !(this.result == null);
			}
		}

		/// <summary>
		/// Runs a named player action at a map position. Positions are scaled by 8 and rounded to
		/// the nearest integer, so 3.2 becomes 26.1 and then 26.
		/// </summary>
		public virtual void execute(string name, double posX, double posY, object arg) {
			unchecked {
				int x = (int) (posX * 8.0 + 0.5);
				int y = (int) (posY * 8.0 + 0.5);
				// deploy and retreat skip the map-contour check. Every other action must land
				// inside the map contour, or an exception quoting the position is thrown.
				if (name != "deploy" && name != "retreat" && !MathUtils.ptInPoly(x, y, ((MapDef) ((haxe.ds.StringMap) (object) this.defs.maps).@get(this.mapId)).contour.verts)) {
					throw HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("invalid location ", haxe.lang.Runtime.toString(posX)), " x "), haxe.lang.Runtime.toString(posY)));
				}
				// The mode is notified before the action lookup, so an unknown action name still
				// reaches executingAction before the throw.
				this.mode.executingAction(this.time);
				evtedor.battle.actions.Action action = (evtedor.battle.actions.Action) this.actions.@get(name);
				if (action == null) {
					throw HaxeException.wrap(haxe.lang.Runtime.concat("invalid action ", name));
				}
				// A null arg is passed on as -1, and any other value is converted to int.
				action.execute(x, y, (arg == null) ? -1 : haxe.lang.Runtime.toInt(arg));
			}
		}

		/// <summary>
		/// Unlike getActionStats, an unknown name throws here instead of returning null.
		/// </summary>
		public evtedor.battle.actions.Action getAction(string name) {
			unchecked {
				evtedor.battle.actions.Action action = (evtedor.battle.actions.Action) this.actions.@get(name);
				if (action == null) {
					throw HaxeException.wrap(haxe.lang.Runtime.concat("invalid action ", name));
				}
				return action;
			}
		}

		/// <summary>
		/// Adds nrg in raw units, and negative values spend energy. No bounds are applied here.
		/// </summary>
		public virtual void changeEnergy(int nrg) {
			unchecked {
				this.energy += nrg;
			}
		}

		/// <summary>
		/// Reports energy in whole units by integer division. 1250 raw gives 12, and -50 raw gives
		/// 0 because C# division truncates toward zero.
		/// </summary>
		public virtual int getEnergy() {
			unchecked {
				return this.energy / 100;
			}
		}

		/// <summary>
		/// Compares in raw units, not the divided units that getEnergy reports. With 1250 stored,
		/// isEnoughEnergy(1200) is true and isEnoughEnergy(1300) is false.
		/// </summary>
		public virtual bool isEnoughEnergy(int nrg) {
			unchecked {
				return this.energy >= nrg;
			}
		}

		/// <summary>
		/// Reports the cost divided by 100 to match getEnergy. A raw cost of 350 becomes 3.
		/// </summary>
		public virtual int getActionCost(string name, int arg) {
			unchecked {
				evtedor.battle.actions.Action action = (evtedor.battle.actions.Action) this.actions.@get(name);
				if (action == null) {
					throw HaxeException.wrap(haxe.lang.Runtime.concat("invalid action ", name));
				}
				return action.getCost(arg) / 100;
			}
		}

		/// <summary>
		/// Returns the cooldown as the action reports it, without scaling.
		/// </summary>
		public virtual int getActionCooldown(string name, int arg) {
			unchecked {
				evtedor.battle.actions.Action action = (evtedor.battle.actions.Action) this.actions.@get(name);
				if (action == null) {
					throw HaxeException.wrap(haxe.lang.Runtime.concat("invalid action ", name));
				}
				return action.getCooldown(arg);
			}
		}

		/// <summary>
		/// Applies the same scaling and contour test as execute, so callers can check a spot
		/// without executing anything.
		/// </summary>
		public virtual bool isValidActionPos(double posX, double posY) {
			unchecked {
				int x = (int) (posX * 8.0 + 0.5);
				int y = (int) (posY * 8.0 + 0.5);
				return MathUtils.ptInPoly(x, y, ((MapDef) ((haxe.ds.StringMap) (object) this.defs.maps).@get(this.mapId)).contour.verts);
			}
		}

		/// <summary>
		/// The same contour test for coordinates that are already scaled by 8.
		/// </summary>
		protected bool _isValidActionPos(int x, int y) {
			unchecked {
				return MathUtils.ptInPoly(x, y, ((MapDef) ((haxe.ds.StringMap) (object) this.defs.maps).@get(this.mapId)).contour.verts);
			}
		}

		/// <summary>
		/// Returns the index of the first deploy polygon that contains the scaled point, or -1 when
		/// none does. Where polygons overlap, the lower index wins.
		/// </summary>
		public virtual int getDeployCountour(double posX, double posY) {
			unchecked {
				int x = (int) (posX * 8.0 + 0.5);
				int y = (int) (posY * 8.0 + 0.5);
				MapDef map = (MapDef) ((haxe.ds.StringMap) (object) this.defs.maps).@get(this.mapId);
				int result = -1;
				int deployIndex = 0;
				int deployCount = ((System.Array) map.deploy).Length;
				while (deployIndex < deployCount) {
					int i = deployIndex++;
					if (MathUtils.ptInPoly(x, y, map.deploy[i].verts)) {
						result = i;
						break;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Cancels and forgets any scheduled ending. endResult and result are left as they are.
		/// </summary>
		public void cancelEndBattle() {
			unchecked {
				if (this.endTimeout != null) {
					this.scheduler.clearTimeout(this.endTimeout);
				}
				this.endTimeout = null;
			}
		}

		public void hqDestroyed() {
			unchecked {
				this.mode.hqDestroyed();
			}
		}

		/// <summary>
		/// Ends the battle as a win unless a result already exists. The pending timeout is cleared
		/// and nulled first, so endBattle sees no pending ending and always schedules a fresh
		/// victory. Squads and entities are deactivated before the ending is scheduled.
		/// </summary>
		public virtual void winBattle() {
			unchecked {
				if (this.result != null) {
					return;
				}
				if (this.endTimeout != null) {
					this.scheduler.clearTimeout(this.endTimeout);
				}
				this.endTimeout = null;
				this.deactivateEntities();
				this.endBattle(true);
			}
		}

		/// <summary>
		/// Schedules a defeat without deactivating anything. A pending ending makes endBattle
		/// ignore it.
		/// </summary>
		public void loseBattle() {
			unchecked {
				this.endBattle(false);
			}
		}

		/// <summary>
		/// Cancels every squad's deploy, then deactivates attackers, defenders and objects.
		/// </summary>
		public virtual void deactivateEntities() {
			unchecked {
				int index = 0;
				int squadCount = this.squads.length;
				while (index < squadCount) {
					((Squad) this.squads.__get(index++)).cancelDeploy();
				}
				this.attackers.deactivate();
				this.defenders.deactivate();
				this.objects.deactivate();
			}
		}

		/// <summary>
		/// Collects every building with health above 0, sorts them with the comparator, and
		/// schedules the first destroy callback 100 units after now. It returns 100 per building: 3
		/// live buildings give 300. With none, nothing is scheduled and it returns 0.
		/// </summary>
		public virtual int chainDestroyBuildings() {
			unchecked {
				State _gthis = this;
				haxe.root.Array sorter = new haxe.root.Array();
				ObjectCollection objects = this.objects;
				int objCount = ((System.Array) objects.objects).Length;
				evtedor.battle.entities.MapObject[] objs = objects.objects;
				int objIndex = 0;
				while (objIndex < objCount) {
					evtedor.battle.entities.MapObject obj = objs[objIndex++];
					evtedor.battle.entities.Building building = (object) obj as evtedor.battle.entities.Building;
					if (building != null && building.health > 0) {
						sorter.push(building);
					}
				}
				haxe.ds.ArraySort.sort(sorter, new State_chainDestroyBuildings_764__Fun(_gthis));
				// A one-element array, so the callback shares and can update the same scheduling
				// time.
				int[] t = new int[]{this.time};
				// The callback receives the array that holds it, so it can reach itself through
				// destroy[0].
				haxe.lang.Function[] destroy = new haxe.lang.Function[1];
				destroy[0] = new State_chainDestroyBuildings_769__Fun(destroy, t, sorter, _gthis);
				if (sorter.length > 0) {
					t[0] += 100;
					this.scheduler.addTimeout(t[0], destroy[0]);
				}
				return sorter.length * 100;
			}
		}

		/// <summary>
		/// Sums the missing health of every building that is below its full health. A building at
		/// 320 of 500 adds 180, and buildings at or above full health add nothing.
		/// </summary>
		public virtual double getDamageDone() {
			unchecked {
				double damageDone = 0.0;
				ObjectCollection objects = this.objects;
				int objCount = ((System.Array) objects.objects).Length;
				evtedor.battle.entities.MapObject[] objs = objects.objects;
				int objIndex = 0;
				while (objIndex < objCount) {
					evtedor.battle.entities.MapObject obj = objs[objIndex++];
					evtedor.battle.entities.Building building = (object) obj as evtedor.battle.entities.Building;
					if (building != null && building.health < building.stats.health) {
						damageDone += building.stats.health - building.health;
					}
				}
				return damageDone;
			}
		}

		/// <summary>
		/// Schedules the end of the battle instead of setting the result directly. A pending defeat
		/// is replaced by a victory. Any other call made while an ending is pending is ignored.
		/// </summary>
		public virtual void endBattle(bool victory) {
			unchecked {
				State gthis = this;
				// The mode is told on every call, including calls that return early below, and it
				// supplies the extra delay.
				int delay = this.mode.battleEnding(victory);
				if (this.endTimeout != null) {
					// Only a victory can override a pending defeat. A second defeat, or any call
					// after a pending victory, leaves the existing timeout untouched.
					if (victory && !this.endResult) {
						this.scheduler.clearTimeout(this.endTimeout);
					}
					else {
						return;
					}
				}
				// Reaching this point after a result exists is treated as an error.
				if (this.result != null) {
					throw HaxeException.wrap("already have process result!");
				}
				// Only damage dealt since construction counts, and it is clamped at 0 in case
				// buildings ended healthier than they started.
				double damageDone = this.getDamageDone() - this.initialDamageDone;
				if (damageDone < 0.0) {
					damageDone = 0.0;
				}
				haxe.ds.IntMap healthes = ProcessResult.createBuildingHealthLeftMap(this.objects);
				this.endResult = victory;
				// With time 60000 and a mode delay of 1000, the callback fires at 61500.
				this.endTime = this.time + delay + 500;
				int battleTime = this.time;
				// The callback captures the outcome, building healths, damage and the time the
				// ending was decided, so later changes before it fires do not alter these figures.
				this.endTimeout = this.scheduler.addTimeout(this.endTime, new State_endBattle_815__Fun(victory, healthes, damageDone, battleTime, gthis));
			}
		}

		/// <summary>
		/// True once an ending is scheduled or a result exists, so callers can tell the battle is
		/// wrapping up before getResult returns anything.
		/// </summary>
		public virtual bool atEndBattle() {
			unchecked {
				if (this.endTimeout == null) {
					return !(this.result == null);
				}
				return true;
			}
		}

		/// <summary>
		/// Reports a squad loss to the mode and does not change squads.
		/// </summary>
		public void removeSquad() {
			unchecked {
				this.mode.squadKilled();
			}
		}

		/// <summary>
		/// Squares the ranges once so the callback can compare squared distances. The collection
		/// query uses a radius widened by 8, and the callback also receives the exact squared
		/// bounds. With maxRange 40 and minRange 10, the query radius² is 2304, the outer bound is
		/// 1600 and the inner bound is 100.
		/// </summary>
		public virtual void queryObjects(int posX, int posY, int minRange, int maxRange, haxe.lang.Function fn) {
			unchecked {
				int extRadius = maxRange + 8;
				int extRadius2 = extRadius * extRadius;
				int radius = maxRange * maxRange;
				int minr = minRange * minRange;
				this.objects.query(posX, posY, extRadius2, new State_queryObjects_840__Fun(extRadius2, posY, posX, minr, radius, fn), null);
			}
		}

		/// <summary>
		/// The same with a C# callback, as ShieldGenerator passes it.
		/// </summary>
		public void queryObjects(int posX, int posY, int minRange, int maxRange, System.Action<evtedor.battle.entities.MapObject> fn) {
			// Wraps the C# delegate in a runtime Function and reuses the main query.
			this.queryObjects(posX, posY, minRange, maxRange, new State_queryObjects_Action__Fun(fn));
		}

		/// <summary>
		/// Returns null for an unknown action instead of throwing.
		/// </summary>
		public virtual AbilStats getActionStats(string actionName) {
			unchecked {
				evtedor.battle.actions.Action action = (evtedor.battle.actions.Action) this.actions.@get(actionName);
				if (action != null) {
					return action.stats;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns an iterator over the names of the created actions, which includes only actions
		/// with a level of 0 or more.
		/// </summary>
		public virtual object getActionNames() {
			unchecked {
				return new haxe.ds._StringMap.StringMapKeyIterator(this.actions);
			}
		}

		/// <summary>
		/// Sets numeric fields by runtime field hash. Values for int fields are truncated by the
		/// cast, and unknown fields go to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 415655122:
						this.nextUnitId = (int) value;
						return value;
					case 700082307:
						this.paratroopsHealthBonusPercent = (int) value;
						return value;
					case 530674027:
						this.freezeArmorReduction = (int) value;
						return value;
					case 853826453:
						this.medkitArmor = (int) value;
						return value;
					case 581005877:
						this.initialDamageDone = value;
						return value;
					case 1278507497:
						this.perBuildingHqDamage = (int) value;
						return value;
					case 2067310792:
						this.energy = (int) value;
						return value;
					case 932127235:
						this.random = (int) value;
						return value;
					case 1871951968:
						this.nextFxId = (int) value;
						return value;
					case 2003146680:
						this.energyGainBonus = (int) value;
						return value;
					case 790726024:
						this.endTime = (int) value;
						return value;
					case 1291635725:
						this.time = (int) value;
						return value;
					default:
						return base.__hx_setField_f(field, hash, value, handleProperties);
				}
			}
		}

		/// <summary>
		/// Sets any field by runtime field hash, converting the value through the runtime helpers
		/// or by cast. Unknown fields go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 415655122:
						this.nextUnitId = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 2058461901:
						this.enrageBoost = (evtedor.battle.actions.EnrageBoost) @value;
						return @value;
					case 28418265:
						this.paratroopsDamageAttackSlow = (haxe.root.Array) @value;
						return @value;
					case 700082307:
						this.paratroopsHealthBonusPercent = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 530674027:
						this.freezeArmorReduction = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 853826453:
						this.medkitArmor = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1466510013:
						this.artilleryBoost = (haxe.root.Array) @value;
						return @value;
					case 158483003:
						this.scheduler = (evtedor.battle.effects.SimpleStackableEffectFactory) @value;
						return @value;
					case 303586475:
						this.killSquadsOnLose = haxe.lang.Runtime.toBool(@value);
						return @value;
					case 581005877:
						this.initialDamageDone = haxe.lang.Runtime.toDouble(@value);
						return @value;
					case 142895325:
						this.result = (ProcessResult) @value;
						return @value;
					case 1214691096:
						this.endResult = haxe.lang.Runtime.toBool(@value);
						return @value;
					case 2132361222:
						this.endTimeout = (evtedor.battle._Scheduler.TimeoutEvent) @value;
						return @value;
					case 2092755271:
						this.retreat = haxe.lang.Runtime.toBool(@value);
						return @value;
					case 1278507497:
						this.perBuildingHqDamage = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 23305:
						this.hq = (evtedor.battle.entities.objects.HQ) @value;
						return @value;
					case 2067310792:
						this.energy = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1731068925:
						this.actions = (haxe.ds.StringMap) @value;
						return @value;
					case 1214305123:
						this.mode = (evtedor.battle.modes.Mode) @value;
						return @value;
					case 932127235:
						this.random = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1871951968:
						this.nextFxId = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 2003146680:
						this.energyGainBonus = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1934096491:
						this.defenderHeroes = (haxe.ds.StringMap) @value;
						return @value;
					case 54983152:
						this.defenders = (UnitCollection) @value;
						return @value;
					case 1079941278:
						this.attackers = (UnitCollection) @value;
						return @value;
					case 38758612:
						this.objects = (ObjectCollection) @value;
						return @value;
					case 789530317:
						this.occupancy = (OccupancyMap) @value;
						return @value;
					case 1888697758:
						this.squadIds = (haxe.ds.IntMap) @value;
						return @value;
					case 1492251769:
						this.squads = (haxe.root.Array) @value;
						return @value;
					case 790726024:
						this.endTime = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1291635725:
						this.time = haxe.lang.Runtime.toInt(@value);
						return @value;
					case 52439447:
						this.mapId = haxe.lang.Runtime.toString(@value);
						return @value;
					case 1114002190:
						this.defs = (Defs) @value;
						return @value;
					case 1445635792:
						this.eventHandler = (IEventHandler) @value;
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}

		/// <summary>
		/// Looks a member up by runtime field hash. Methods come back as closures bound to this
		/// object, and fields come back as their current value.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1887953724:
						return new haxe.lang.Closure(this, "getActionNames", 1887953724);
					case 1578027411:
						return new haxe.lang.Closure(this, "getActionStats", 1578027411);
					case 276887212:
						return new haxe.lang.Closure(this, "queryObjects", 276887212);
					case 5426134:
						return new haxe.lang.Closure(this, "removeSquad", 5426134);
					case 764864512:
						return new haxe.lang.Closure(this, "atEndBattle", 764864512);
					case 364843891:
						return new haxe.lang.Closure(this, "endBattle", 364843891);
					case 111176903:
						return new haxe.lang.Closure(this, "getDamageDone", 111176903);
					case 1859832390:
						return new haxe.lang.Closure(this, "chainDestroyBuildings", 1859832390);
					case 739115669:
						return new haxe.lang.Closure(this, "deactivateEntities", 739115669);
					case 975794413:
						return new haxe.lang.Closure(this, "loseBattle", 975794413);
					case 1821564532:
						return new haxe.lang.Closure(this, "winBattle", 1821564532);
					case 1362400144:
						return new haxe.lang.Closure(this, "hqDestroyed", 1362400144);
					case 1970636441:
						return new haxe.lang.Closure(this, "cancelEndBattle", 1970636441);
					case 602691482:
						return new haxe.lang.Closure(this, "getDeployCountour", 602691482);
					case 1961795275:
						return new haxe.lang.Closure(this, "_isValidActionPos", 1961795275);
					case 1551085676:
						return new haxe.lang.Closure(this, "isValidActionPos", 1551085676);
					case 752982199:
						return new haxe.lang.Closure(this, "getActionCooldown", 752982199);
					case 696096089:
						return new haxe.lang.Closure(this, "getActionCost", 696096089);
					case 657093026:
						return new haxe.lang.Closure(this, "isEnoughEnergy", 657093026);
					case 2005873150:
						return new haxe.lang.Closure(this, "getEnergy", 2005873150);
					case 1650877016:
						return new haxe.lang.Closure(this, "changeEnergy", 1650877016);
					case 312263916:
						return new haxe.lang.Closure(this, "getAction", 312263916);
					case 1275922997:
						return new haxe.lang.Closure(this, "execute", 1275922997);
					case 894976596:
						return new haxe.lang.Closure(this, "isBattleFinished", 894976596);
					case 1863059586:
						return new haxe.lang.Closure(this, "advance", 1863059586);
					case 117802505:
						return new haxe.lang.Closure(this, "update", 117802505);
					case 1114501250:
						return new haxe.lang.Closure(this, "done", 1114501250);
					case 81457683:
						return new haxe.lang.Closure(this, "getResult", 81457683);
					case 703183972:
						return new haxe.lang.Closure(this, "addDefender", 703183972);
					case 842599798:
						return new haxe.lang.Closure(this, "addAttacker", 842599798);
					case 1692147962:
						return new haxe.lang.Closure(this, "createEntityId", 1692147962);
					case 415655122:
						return this.nextUnitId;
					case 880135316:
						return new haxe.lang.Closure(this, "clearTimeout", 880135316);
					case 1082214016:
						return new haxe.lang.Closure(this, "addTimeout", 1082214016);
					case 1099663260:
						return new haxe.lang.Closure(this, "damageHqForDestroyedBuilding", 1099663260);
					case 2049935179:
						return new haxe.lang.Closure(this, "setHq", 2049935179);
					case 530084557:
						return new haxe.lang.Closure(this, "initActions", 530084557);
					case 2024150022:
						return new haxe.lang.Closure(this, "getBuildingsCount", 2024150022);
					case 1202390216:
						return new haxe.lang.Closure(this, "initMapObjects", 1202390216);
					case 1816532349:
						return new haxe.lang.Closure(this, "applyDefenterHeroSkills", 1816532349);
					case 1598338183:
						return new haxe.lang.Closure(this, "createDefenderHeroes", 1598338183);
					case 2068264085:
						return new haxe.lang.Closure(this, "createSquads", 2068264085);
					case 848098794:
						return new haxe.lang.Closure(this, "createActionMap", 848098794);
					case 476087924:
						return new haxe.lang.Closure(this, "initUnitStatesInSquads", 476087924);
					case 1371303748:
						return new haxe.lang.Closure(this, "applyDefenterPerks", 1371303748);
					case 920815523:
						return new haxe.lang.Closure(this, "putAttackerPerksToStats", 920815523);
					case 1017312554:
						return new haxe.lang.Closure(this, "applyDefenseModifiers", 1017312554);
					case 1002641210:
						return new haxe.lang.Closure(this, "applyModifiersFromAttackType", 1002641210);
					case 687082602:
						return new haxe.lang.Closure(this, "applyHeroSkills", 687082602);
					case 889186410:
						return new haxe.lang.Closure(this, "fillRootAbils", 889186410);
					case 965462638:
						return new haxe.lang.Closure(this, "createEmptyStats", 965462638);
					case 219665966:
						return new haxe.lang.Closure(this, "getSquadIndex", 219665966);
					case 557566142:
						return new haxe.lang.Closure(this, "addArtilleryBoost", 557566142);
					case 1371126874:
						return new haxe.lang.Closure(this, "addParatroopsDamageAttackSlow", 1371126874);
					case 1943434541:
						return new haxe.lang.Closure(this, "getStackableEffectFactory", 1943434541);
					case 379247522:
						return new haxe.lang.Closure(this, "generateFxId", 379247522);
					case 2058461901:
						return this.enrageBoost;
					case 28418265:
						return this.paratroopsDamageAttackSlow;
					case 700082307:
						return this.paratroopsHealthBonusPercent;
					case 530674027:
						return this.freezeArmorReduction;
					case 853826453:
						return this.medkitArmor;
					case 1466510013:
						return this.artilleryBoost;
					case 158483003:
						return this.scheduler;
					case 303586475:
						return this.killSquadsOnLose;
					case 581005877:
						return this.initialDamageDone;
					case 142895325:
						return this.result;
					case 1214691096:
						return this.endResult;
					case 2132361222:
						return this.endTimeout;
					case 2092755271:
						return this.retreat;
					case 1278507497:
						return this.perBuildingHqDamage;
					case 23305:
						return this.hq;
					case 2067310792:
						return this.energy;
					case 1731068925:
						return this.actions;
					case 1214305123:
						return this.mode;
					case 932127235:
						return this.random;
					case 1871951968:
						return this.nextFxId;
					case 2003146680:
						return this.energyGainBonus;
					case 1934096491:
						return this.defenderHeroes;
					case 54983152:
						return this.defenders;
					case 1079941278:
						return this.attackers;
					case 38758612:
						return this.objects;
					case 789530317:
						return this.occupancy;
					case 1888697758:
						return this.squadIds;
					case 1492251769:
						return this.squads;
					case 790726024:
						return this.endTime;
					case 1291635725:
						return this.time;
					case 52439447:
						return this.mapId;
					case 1114002190:
						return this.defs;
					case 1445635792:
						return this.eventHandler;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}

		/// <summary>
		/// Reads numeric fields as double. Booleans and object fields fall through to the base
		/// class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 415655122:
						return (double) this.nextUnitId;
					case 700082307:
						return (double) this.paratroopsHealthBonusPercent;
					case 530674027:
						return (double) this.freezeArmorReduction;
					case 853826453:
						return (double) this.medkitArmor;
					case 581005877:
						return this.initialDamageDone;
					case 1278507497:
						return (double) this.perBuildingHqDamage;
					case 2067310792:
						return (double) this.energy;
					case 932127235:
						return (double) this.random;
					case 1871951968:
						return (double) this.nextFxId;
					case 2003146680:
						return (double) this.energyGainBonus;
					case 790726024:
						return (double) this.endTime;
					case 1291635725:
						return (double) this.time;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}

		/// <summary>
		/// Calls a method by runtime field hash, converting each argument from dynargs to the
		/// parameter's type.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1887953724:
						return this.getActionNames();
					case 1578027411:
						return this.getActionStats(haxe.lang.Runtime.toString(dynargs[0]));
					case 276887212:
						this.queryObjects(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]), haxe.lang.Runtime.toInt(dynargs[2]), haxe.lang.Runtime.toInt(dynargs[3]), (haxe.lang.Function) dynargs[4]);
						break;
					case 5426134:
						this.removeSquad();
						break;
					case 764864512:
						return this.atEndBattle();
					case 364843891:
						this.endBattle(haxe.lang.Runtime.toBool(dynargs[0]));
						break;
					case 111176903:
						return this.getDamageDone();
					case 1859832390:
						return this.chainDestroyBuildings();
					case 739115669:
						this.deactivateEntities();
						break;
					case 975794413:
						this.loseBattle();
						break;
					case 1821564532:
						this.winBattle();
						break;
					case 1362400144:
						this.hqDestroyed();
						break;
					case 1970636441:
						this.cancelEndBattle();
						break;
					case 602691482:
						return this.getDeployCountour(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
					case 1961795275:
						return this._isValidActionPos(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]));
					case 1551085676:
						return this.isValidActionPos(haxe.lang.Runtime.toDouble(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]));
					case 752982199:
						return this.getActionCooldown(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]));
					case 696096089:
						return this.getActionCost(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]));
					case 657093026:
						return this.isEnoughEnergy(haxe.lang.Runtime.toInt(dynargs[0]));
					case 2005873150:
						return this.getEnergy();
					case 1650877016:
						this.changeEnergy(haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 312263916:
						return this.getAction(haxe.lang.Runtime.toString(dynargs[0]));
					case 1275922997:
						this.execute(haxe.lang.Runtime.toString(dynargs[0]), haxe.lang.Runtime.toDouble(dynargs[1]), haxe.lang.Runtime.toDouble(dynargs[2]), dynargs[3]);
						break;
					case 894976596:
						return this.isBattleFinished();
					case 1863059586:
						this.advance(haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 117802505:
						this.update(haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 1114501250:
						this.done();
						break;
					case 81457683:
						return this.getResult();
					case 703183972:
						this.addDefender((evtedor.battle.entities.Unit) dynargs[0]);
						break;
					case 842599798:
						this.addAttacker((evtedor.battle.entities.Unit) dynargs[0]);
						break;
					case 1692147962:
						return this.createEntityId();
					case 880135316:
						this.clearTimeout((evtedor.battle._Scheduler.TimeoutEvent) dynargs[0]);
						break;
					case 1082214016:
						return this.addTimeout(haxe.lang.Runtime.toInt(dynargs[0]), (haxe.lang.Function) dynargs[1]);
					case 1099663260:
						this.damageHqForDestroyedBuilding();
						break;
					case 2049935179:
						this.setHq((evtedor.battle.entities.objects.HQ) dynargs[0]);
						break;
					case 530084557:
						this.initActions((haxe.ds.StringMap) dynargs[0]);
						break;
					case 2024150022:
						return this.getBuildingsCount((evtedor.battle.entities.MapObject[]) dynargs[0]);
					case 1202390216:
						this.initMapObjects((evtedor.battle.entities.MapObject[]) dynargs[0]);
						break;
					case 1816532349:
						this.applyDefenterHeroSkills((UnitCollection) dynargs[0], (haxe.root.Array) dynargs[1], (Defs) dynargs[2]);
						break;
					case 1598338183:
						return this.createDefenderHeroes((InitState) dynargs[0], (Defs) dynargs[1]);
					case 2068264085:
						this.createSquads((SquadStats[]) dynargs[0], (haxe.root.Array) dynargs[1]);
						break;
					case 848098794:
						return this.createActionMap((AttackerMods) dynargs[0], (InitState) dynargs[1], (Defs) dynargs[2]);
					case 476087924:
						this.initUnitStatesInSquads((SquadStats[]) dynargs[0], (haxe.root.Array) dynargs[1]);
						break;
					case 1371303748:
						this.applyDefenterPerks((haxe.ds.StringMap) dynargs[0], (Defs) dynargs[1]);
						break;
					case 920815523:
						this.putAttackerPerksToStats((AttackerMods) dynargs[0], (haxe.ds.StringMap) dynargs[1], (Defs) dynargs[2]);
						break;
					case 1017312554:
						this.applyDefenseModifiers((InitState) dynargs[0], (Defs) dynargs[1]);
						break;
					case 1002641210:
						this.applyModifiersFromAttackType((AttackerMods) dynargs[0], (InitState) dynargs[1], (Defs) dynargs[2]);
						break;
					case 687082602:
						this.applyHeroSkills((AttackerMods) dynargs[0], (InitState) dynargs[1], (Defs) dynargs[2]);
						break;
					case 889186410:
						this.fillRootAbils((AttackerMods) dynargs[0], (InitState) dynargs[1]);
						break;
					case 965462638:
						return this.createEmptyStats((InitState) dynargs[0]);
					case 219665966:
						return this.getSquadIndex(haxe.lang.Runtime.toInt(dynargs[0]));
					case 557566142:
						this.addArtilleryBoost((evtedor.battle.actions.ArtilleryBoostStats) dynargs[0]);
						break;
					case 1371126874:
						this.addParatroopsDamageAttackSlow((DamageAttackSlowStats) dynargs[0]);
						break;
					case 1943434541:
						return this.getStackableEffectFactory();
					case 379247522:
						return this.generateFxId();
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				// Methods without a return value break out of the switch and return null.
				return null;
			}
		}

		/// <summary>
		/// Adds this class's field names to baseArr, then the base class's names.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array baseArr) {
			unchecked {
				baseArr.push("nextUnitId");
				baseArr.push("enrageBoost");
				baseArr.push("paratroopsDamageAttackSlow");
				baseArr.push("paratroopsHealthBonusPercent");
				baseArr.push("freezeArmorReduction");
				baseArr.push("medkitArmor");
				baseArr.push("artilleryBoost");
				baseArr.push("scheduler");
				baseArr.push("killSquadsOnLose");
				baseArr.push("initialDamageDone");
				baseArr.push("result");
				baseArr.push("endResult");
				baseArr.push("endTimeout");
				baseArr.push("retreat");
				baseArr.push("perBuildingHqDamage");
				baseArr.push("hq");
				baseArr.push("energy");
				baseArr.push("actions");
				baseArr.push("mode");
				baseArr.push("random");
				baseArr.push("nextFxId");
				baseArr.push("energyGainBonus");
				baseArr.push("defenderHeroes");
				baseArr.push("defenders");
				baseArr.push("attackers");
				baseArr.push("objects");
				baseArr.push("occupancy");
				baseArr.push("squadIds");
				baseArr.push("squads");
				baseArr.push("endTime");
				baseArr.push("time");
				baseArr.push("mapId");
				baseArr.push("defs");
				baseArr.push("eventHandler");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
