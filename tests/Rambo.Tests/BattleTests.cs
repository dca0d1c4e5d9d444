/*
 * Runs the evtedor battle rules headless against hand-built definitions and starting states, with
 * no engine or server. Each helper builds Defs and an InitState, round-trips them through
 * haxe.Serializer and haxe.Unserializer as stored data, calls init on the defs before State.init,
 * and then steps the battle with update at fixed time increments until getResult is non-null.
 * EventLog receives every viewer event and writes it down as one text line, so two runs from the
 * same input can be compared line for line. Each test calls done on the battle in a finally block,
 * so it runs even when an assertion inside throws.
 */
using System.Text;
using evtedor.battle;
using haxe.ds;
using Xunit;
using Array = haxe.root.Array;

namespace Rambo.Tests
{
	public class BattleTests
	{
		/// <summary>
		/// The viewer's part, as the client's battle visualizer takes it: every event is written
		/// down with the battle time.
		/// </summary>
		class EventLog : IEventHandler
		{
			/// <summary>
			/// One line per event: the battle time, the event name and its arguments, all separated
			/// by single spaces. The spaces are why tests search for strings such as " UnitRetreat
			/// ".
			/// </summary>
			public readonly StringBuilder log = new StringBuilder();

			/// <summary>
			/// Each battle should raise BattleEnd exactly once, and the tests assert a count of 1.
			/// </summary>
			public int battleEnds;

			/// <summary>
			/// Incremented only in UnitCreate, so it counts units that were placed on the map, not
			/// units requested.
			/// </summary>
			public int unitsCreated;

			/// <summary>
			/// Reads State.instance.time, so it may only be called while a battle created by
			/// State.init is live. A Vec2f is written as x:y. Any other argument goes through
			/// Std.string, which turns null into "null".
			/// </summary>
			void Add(string what, params object[] args)
			{
				log.Append(State.instance.time).Append(' ').Append(what);
				foreach (object a in args)
				{
					Vec2f v = a as Vec2f;
					log.Append(' ').Append(v != null ? v.x + ":" + v.y : haxe.root.Std.@string(a));
				}
				log.Append('\n');
			}

			/// <summary>
			/// Records only the def, the id and the position. Level and stateId are dropped, so
			/// they do not take part in log comparisons.
			/// </summary>
			public void ObjectCreate(string def, int objId, int level, string stateId, Vec2f pos) { Add("ObjectCreate", def, objId, pos); }
			public void ObjectDestroy(int objId) { Add("ObjectDestroy", objId); }
			public void ObjectTarget(int objId, int entityId) { Add("ObjectTarget", objId, entityId); }
			public void ObjectAttack(int objId, int unitId) { Add("ObjectAttack", objId, unitId); }
			public void ObjectFireStart(int objId) { Add("ObjectFireStart", objId); }
			public void ObjectFireEnd(int objId) { Add("ObjectFireEnd", objId); }
			public void ObjectShotOn(int objId, int unitId, int hitDelay) { Add("ObjectShotOn", objId, unitId, hitDelay); }
			public void ObjectShotAt(int objId, Vec2f pos, int hitDelay) { Add("ObjectShotAt", objId, pos, hitDelay); }
			public void ObjectMiss(int objId, Vec2f pos) { Add("ObjectMiss", objId, pos); }
			public void ObjectHealthChange(int objId, double health) { Add("ObjectHealthChange", objId, health); }
			public void ObjectEnterEffectState(int objId, EffectState state) { Add("ObjectEnterEffectState", objId, state); }
			public void ObjectLeaveEffectState(int objId, EffectState state) { Add("ObjectLeaveEffectState", objId, state); }
			/// <summary>
			/// The count is incremented before the line is written. isAttacker is not logged.
			/// </summary>
			public void UnitCreate(string defId, int unitId, Vec2f pos, int extSquadId, bool isAttacker) { unitsCreated++; Add("UnitCreate", defId, unitId, pos, extSquadId); }
			public void UnitDestroy(int unitId) { Add("UnitDestroy", unitId); }
			public void UnitRetreat(int unitId) { Add("UnitRetreat", unitId); }
			public void UnitMove(int unitId, Vec2f start, int startAt, Vec2f end, int endAt) { Add("UnitMove", unitId, start, startAt, end, endAt); }
			public void UnitStop(int unitId, Vec2f at) { Add("UnitStop", unitId, at); }
			public void UnitTargetUnit(int unitId, int targetId) { Add("UnitTargetUnit", unitId, targetId); }
			public void UnitTargetObject(int unitId, int targetId) { Add("UnitTargetObject", unitId, targetId); }
			public void UnitCancelTarget(int unitId) { Add("UnitCancelTarget", unitId); }
			public void UnitAttack(int unitId) { Add("UnitAttack", unitId); }
			public void UnitFireStart(int unitId) { Add("UnitFireStart", unitId); }
			public void UnitFireEnd(int unitId) { Add("UnitFireEnd", unitId); }
			public void UnitShotOn(int unitId, int targetId, int hitDelay, bool crit) { Add("UnitShotOn", unitId, targetId, hitDelay, crit); }
			public void UnitShotAt(int unitId, Vec2f pos, int hitDelay) { Add("UnitShotAt", unitId, pos, hitDelay); }
			public void UnitMiss(int unitId, Vec2f pos) { Add("UnitMiss", unitId, pos); }
			public void UnitReflectDamage(int unitId) { Add("UnitReflectDamage", unitId); }
			public void UnitEvade(int unitId) { Add("UnitEvade", unitId); }
			public void UnitSplash(int unitId) { Add("UnitSplash", unitId); }
			public void UnitHealthChange(int unitId, double health) { Add("UnitHealthChange", unitId, health); }
			public void UnitMoveSpeedup(int unitId, double coef) { Add("UnitMoveSpeedup", unitId, coef); }
			public void UnitAttackSpeedup(int unitId, double coef) { Add("UnitAttackSpeedup", unitId, coef); }
			/// <summary>
			/// The healed arrays are logged through Std.string, so their text form is part of what
			/// the determinism tests compare.
			/// </summary>
			public void UnitResurrect(int unitId, Array healedUnits, Array healedMapItems) { Add("UnitResurrect", unitId, healedUnits, healedMapItems); }
			public void UnitEnterEffectState(int unitId, EffectState state) { Add("UnitEnterEffectState", unitId, state); }
			public void UnitLeaveEffectState(int unitId, EffectState state) { Add("UnitLeaveEffectState", unitId, state); }
			public void DoAction(string actionName, Vec2f pos, int arg, int cdEnd) { Add("DoAction", actionName, pos, arg, cdEnd); }
			/// <summary>
			/// The fx provider and the extra args are left out of the line. Only the action name,
			/// the id and the position are logged.
			/// </summary>
			public void StartFX(string actionName, int id, IFxDataProvider fxDataProvider, Vec2f pos, Array args) { Add("StartFX", actionName, id, pos); }
			public void StopFX(int id) { Add("StopFX", id); }
			public void BattleEnd() { battleEnds++; Add("BattleEnd"); }
		}

		/// <summary>
		/// Reads the numbers in x, y pairs. For example, Contour(0, 0, 40, 0, 40, 40, 0, 40) gives
		/// the four corners of a 40 by 40 square. An odd count fails on cells[i + 1].
		/// </summary>
		static ContourDef Contour(params int[] cells)
		{
			ContourDef contour = new ContourDef();
			contour.verts = new Array();
			for (int i = 0; i < cells.Length; i += 2)
			{
				contour.verts.push(new Vec2(cells[i], cells[i + 1]));
			}
			return contour;
		}

		/// <summary>
		/// Fills level 1 only, which matches every ObjectState in these tests because they all ask
		/// for level 1. Fields not set here keep their defaults.
		/// </summary>
		static MapObjectDef ObjectDef(string battleType, int size, int health, int damage)
		{
			MapObjectDef def = new MapObjectDef();
			def.battleType = battleType;
			def.size = size;
			def.levels = new IntMap();
			MapObjectLevelDef level = new MapObjectLevelDef();
			level.health = health;
			level.damage = damage;
			def.levels.set(1, level);
			return def;
		}

		/// <summary>
		/// A 40 by 40 cell map deployed from its lower edge, with an HQ in the middle and a turret
		/// of the given damage below it, and riflemen to attack with: the defs as BattleConverter
		/// fills them, before Defs.init.
		/// </summary>
		static Defs SmallDefs(int turretDamage)
		{
			Defs defs = new Defs();
			MapDef map = new MapDef();
			map.contour = Contour(0, 0, 40, 0, 40, 40, 0, 40);
			// The deploy zone is the strip with x from 2 to 38 and y from 36 to 39. Run's deploy
			// point (20, 37) falls inside it.
			map.deploy = new ContourDef[]{Contour(2, 36, 38, 36, 38, 39, 2, 39)};
			map.wasteland = new ContourDef[0];
			defs.maps = new StringMap();
			defs.maps.set("m1", map);

			defs.objects = new StringMap();
			defs.objects.set("hq", ObjectDef("HQ", 4, 100, 0));
			MapObjectDef turret = ObjectDef("Turret", 2, 60, turretDamage);
			turret.shotDelay = 500;
			turret.period = 1000;
			turret.rangeMax = 96;
			turret.projectileSpeed = 5000;
			// Only the turret gets timing and range values. The HQ keeps defaults and deals 0
			// damage.
			turret.targetSearchPeriod = 500;
			turret.targetUpdatePeriod = 2000;
			defs.objects.set("turret", turret);

			UnitDef rifleman = new UnitDef();
			rifleman.battleType = "Unit";
			rifleman.speed = 300;
			rifleman.cellSize = 1;
			rifleman.rangeMax = 150;
			rifleman.shotDelay = 200;
			rifleman.period = 1000;
			rifleman.projectileSpeed = 5000;
			rifleman.deployCost = 100;
			rifleman.levels = new IntMap();
			UnitLevelDef level = new UnitLevelDef();
			level.health = 10;
			level.damage = 5;
			rifleman.levels.set(1, level);
			defs.units = new StringMap();
			defs.units.set("rifleman", rifleman);
			defs.heroes = new StringMap();

			defs.actions = new StringMap();
			ActionDef deploy = new ActionDef();
			// The deploy action has no level table here, unlike the ones built by Action further
			// down.
			deploy.spread = 100;
			defs.actions.set("deploy", deploy);
			defs.actions.set("deployMark", new ActionDef());
			ActionDef retreat = new ActionDef();
			retreat.delay = 1000;
			defs.actions.set("retreat", retreat);
			defs.skills = new StringMap();
			defs.heroAbilityEffects = new StringMap();
			defs.minUnitMoveSpeedup = 10;
			defs.minUnitShootSpeedup = 10;
			defs.minEnergyGainMultiplier = 1.0;
			return defs;
		}

		/// <summary>
		/// One squad (external id 7) of riflemen against the base's HQ (map item 101) and turret
		/// (102), with 100 energy.
		/// </summary>
		static InitState SmallState(int riflemen)
		{
			InitState state = new InitState();
			state.mapId = "m1";
			// Energy is stored scaled. The refused-deploy test stores 400 and reads 4 back through
			// getEnergy, while remainingEnergy reports the stored scale (10000 - 500 + 300).
			state.energy = 10000;
			// External id 7 is the key used to find the squad again: it is the last argument of
			// Run's deploy and the key read by the Squad helper.
			SquadState squad = new SquadState(7);
			squad.def = "rifleman";
			squad.count = riflemen;
			squad.level = 1;
			state.squads.push(squad);
			// Arguments are id, def, level, state, x, y and health. The 10000 passed here is what
			// buildingsHealthLeft reports for a building left untouched.
			state.objects.push(new ObjectState(101, "hq", 1, "idle", 18, 18, 10000));
			state.objects.push(new ObjectState(102, "turret", 1, "idle", 15, 22, 10000));
			// Maps an action name to its level. deployMark is given level 0.
			state.actions.set("deploy", 1);
			state.actions.set("deployMark", 0);
			state.actions.set("retreat", 1);
			return state;
		}

		/// <summary>
		/// Stores defs and state as the battle keeps them, reads them back as the client does, and
		/// runs the battle to its result in steps of a second: the squad deploys at once, and act,
		/// when given, runs at 3 seconds.
		/// </summary>
		static ProcessResult Run(Defs defs, InitState state, EventLog events, System.Action<State> act)
		{
			// Serializing and then unserializing makes the battle run from the same form the
			// stored data takes. init is called on the unserialized copy, not on the original.
			Defs storedDefs = (Defs) haxe.Unserializer.run(haxe.Serializer.run(defs));
			InitState storedState = (InitState) haxe.Unserializer.run(haxe.Serializer.run(state));
			storedDefs.init();
			State battle = State.init(storedDefs, storedState, events);
			try
			{
				// Deploys squad 7 at (20, 37), inside the deploy zone, before any time has passed.
				battle.execute("deploy", 20.0, 37.0, 7);
				int time = 0;
				// The loop stops at twice MAX_DURATION, so a battle that never produces a result
				// ends the loop and Run returns null.
				while (battle.getResult() == null && time < Defs.MAX_DURATION * 2)
				{
					time += 1000;
					// update takes the absolute battle time in milliseconds, not a delta: 1000,
					// 2000, 3000 and so on.
					battle.update(time);
					// act runs exactly once, right after the update to 3000. A battle that ends
					// before then never calls it.
					if (time == 3000 && act != null)
					{
						act(battle);
					}
				}
				return battle.getResult();
			}
			finally
			{
				battle.done();
			}
		}

		static SquadResult Squad(ProcessResult result)
		{
			// Looks up the result by external id 7 and casts it. A result without that squad
			// yields null, and the asserts that read it then fail.
			return (SquadResult) result.squads.get(7);
		}

		[Fact]
		public void StoredBattleRunsToTheResultItsInputDecidesTheSameEachTime()
		{
			EventLog first = new EventLog();
			// Turret damage 1 against five riflemen is expected to win. The second run below
			// repeats the same input and must match on time, losses, damage and the full event
			// log.
			ProcessResult won = Run(SmallDefs(1), SmallState(5), first, null);
			Assert.True(won.victory);
			// buildingsHealthLeft is keyed by map item id: 101 is the HQ and 102 is the turret.
			Assert.Equal(0, (int) won.buildingsHealthLeft.get(101));
			Assert.Equal(0, (int) won.buildingsHealthLeft.get(102));
			Assert.True(Squad(won).deployed);
			Assert.Equal(5, Squad(won).initialUnitHealths.length);
			Assert.True(Squad(won).losses.units < 5);
			// Five riflemen cost 100 each to deploy, the turret they bring down gives 300.
			Assert.Equal(10000 - 5 * 100 + 300, won.remainingEnergy);
			Assert.Equal(1, first.battleEnds);
			Assert.Equal(5, first.unitsCreated);

			EventLog second = new EventLog();
			ProcessResult again = Run(SmallDefs(1), SmallState(5), second, null);
			Assert.Equal(won.battleTime, again.battleTime);
			Assert.Equal(Squad(won).losses.units, Squad(again).losses.units);
			Assert.Equal(won.damageDealt, again.damageDealt);
			Assert.Equal(first.log.ToString(), second.log.ToString());

			// Turret damage 30 against two riflemen is expected to lose. The HQ stays at its
			// starting 10000 and both riflemen are counted as losses.
			ProcessResult lost = Run(SmallDefs(30), SmallState(2), new EventLog(), null);
			Assert.False(lost.victory);
			Assert.Equal(10000, (int) lost.buildingsHealthLeft.get(101));
			Assert.Equal(2, Squad(lost).losses.units);
			Assert.True(lost.areAllSquadsDead());
		}

		[Fact]
		public void RetreatOrderedInTheBattleBringsTheSquadHomeAndLosesIt()
		{
			ProcessResult stayed = Run(SmallDefs(1), SmallState(5), new EventLog(), null);
			Assert.True(stayed.victory);

			EventLog events = new EventLog();
			// The retreat is ordered at 3 seconds, with no position and a null argument. With the
			// retreat's 1000 ms delay, the squad leaves without counted losses and the HQ stays
			// untouched.
			ProcessResult retreated = Run(SmallDefs(1), SmallState(5), events, battle => battle.execute("retreat", 0.0, 0.0, null));
			Assert.False(retreated.victory);
			Assert.Equal(10000, (int) retreated.buildingsHealthLeft.get(101));
			Assert.Equal(0, Squad(retreated).losses.units);
			Assert.False(retreated.areAllSquadsDead());
			Assert.Contains(" UnitRetreat ", events.log.ToString());
		}

		[Fact]
		public void DeployRefusedForWantOfEnergyDropsNoUnits()
		{
			// Five riflemen cost 500, the battle holds 400.
			InitState state = SmallState(5);
			// Five riflemen at 100 each need 500, which is more than the 400 given here.
			state.energy = 400;
			Defs defs = SmallDefs(1);
			// There is no serializer round trip in this test, but init still has to run before
			// State.init.
			defs.init();
			EventLog events = new EventLog();
			State battle = State.init(defs, state, events);
			try
			{
				// The refused deploy surfaces as a HaxeException thrown from execute.
				Assert.Throws<haxe.lang.HaxeException>(() => battle.execute("deploy", 20.0, 37.0, 7));
				// Advancing the clock afterwards checks that no units appear later either. The
				// energy still reads 4, meaning nothing was spent.
				battle.update(3000);
				Assert.Equal(0, events.unitsCreated);
				Assert.Equal(4, battle.getEnergy());
				Assert.False(((Squad) battle.squads.__get(0)).deployed);
			}
			finally
			{
				battle.done();
			}
		}

		[Fact]
		public void ClientBattleMapKeepsItsItemsWhenAnIdNotOnItIsRemoved()
		{
			evtedor.client.ClientMapHelper map = new evtedor.client.ClientMapHelper();
			map.addItem(1, 2, 3, 5);
			map.addItem(2, 2, 10, 10);
			// Removing an id that was never added leaves both items in place. Removing id 1
			// afterwards leaves only item 2 in the later query.
			map.removeItem(9);
			Assert.Equal(new[]{1, 2}, map.getItemsInRadius(0, 0, 1, 0));
			map.removeItem(1);
			Assert.Equal(new[]{2}, map.getItemsInRadius(11, 11, 1, 100));
		}

		static UnitDef Attacker(string battleType, bool hero, int speed, int range)
		{
			UnitDef unit = new UnitDef();
			unit.battleType = battleType;
			unit.isHero = hero;
			// Only heroes get a squadSpeed (100). Ordinary units keep 0.
			unit.squadSpeed = hero ? 100 : 0;
			unit.speed = speed;
			unit.cellSize = 1;
			unit.rangeMin = 100;
			unit.rangeMax = range;
			unit.shotDelay = 200;
			unit.period = 700;
			unit.burstLength = 2;
			unit.burstReload = 1200;
			unit.projectileSpeed = 4000;
			unit.spread = 100;
			unit.damageRange = 200;
			unit.damageDist = 300;
			unit.damageAngle = 40;
			unit.deployCost = 100;
			unit.healConditions = new StringMap();
			unit.levels = new IntMap();
			UnitLevelDef level = new UnitLevelDef();
			// Every attacker shares this level 1: health 30, damage 3, heal 2 and hitHeal 10.
			level.health = 30;
			level.damage = 3;
			level.heal = 2;
			level.hitHeal = 10;
			unit.levels.set(1, level);
			return unit;
		}

		/// <summary>
		/// Parameters are cost, delay, period, unit, then the level-1 duration, damage, count and
		/// range. Spread, the speedups and the 1000 ms cooldown are the same for every action.
		/// </summary>
		static ActionDef Action(int cost, int delay, int period, string unit, int duration, int damage, int count, int range)
		{
			ActionDef action = new ActionDef();
			action.cost = cost;
			action.delay = delay;
			action.period = period;
			action.spread = 60;
			action.unit = unit;
			action.moveSpeedup = 30;
			action.shotSpeedup = 30;
			action.levels = new IntMap();
			ActionLevelDef level = new ActionLevelDef();
			level.duration = duration;
			level.damage = damage;
			level.count = count;
			level.range = range;
			level.cooldown = 1000;
			action.levels.set(1, level);
			return action;
		}

		/// <summary>
		/// Pushes one power (20), one duration (3000.0) and one range (40) per effect. The attack
		/// skill, which has two effects, is built with Skill("attack", 2).
		/// </summary>
		static HeroSkillState Skill(string def, int effects)
		{
			HeroSkillState skill = new HeroSkillState();
			skill.def = def;
			skill.powers = new Array();
			skill.durations = new Array();
			skill.ranges = new Array();
			for (int i = 0; i < effects; i++)
			{
				skill.powers.push(20);
				skill.durations.push(3000.0);
				skill.ranges.push(40);
			}
			return skill;
		}

		[Fact]
		public void DefenderFreezeBulletSkillGivesTheTurretItsDuration()
		{
			Defs defs = SmallDefs(1);
			defs.heroes.set("defender", Attacker("Unit", true, 250, 300));
			evtedor.battle.skills.FreezeBulletSkill freeze = new evtedor.battle.skills.FreezeBulletSkill();
			freeze.stat = "moveSpeed";
			// Marked global. The assert below checks the turret, which stands farther from the
			// defender (25, 28) than any short range would reach.
			freeze.@global = true;
			defs.skills.set("freeze", new evtedor.battle.skills.SkillDef(new evtedor.battle.skills.SkillEffectDef[]{freeze}));
			defs.init();
			InitState state = SmallState(1);
			HeroState defender = new HeroState();
			defender.def = "defender";
			defender.heroId = "d1";
			defender.x = 25;
			defender.y = 28;
			defender.health = 60;
			defender.damage = 4;
			defender.effectRange = 80;
			// The freeze skill's single 3000 ms duration is the value expected to reach the
			// turret's after-hit processor.
			defender.skills = new Array(new object[]{Skill("freeze", 1)});
			defender.abilityEffects = new Array();
			state.heroes.push(defender);
			State battle = State.init(defs, state, new EventLog());
			try
			{
				// Takes the first object whose def is a Turret. The test expects its first
				// after-hit processor to be the FreezeBullet that the skill adds.
				evtedor.battle.entities.MapObject turret = System.Array.Find(battle.objects.objects, o => o.def.battleType == "Turret");
				evtedor.battle.entities.objects.AfterHitProcessorType_FreezeBullet bullet = (evtedor.battle.entities.objects.AfterHitProcessorType_FreezeBullet) turret.stats.afterHitProcessors.__get(0);
				Assert.Equal(3000, bullet.duration);
			}
			finally
			{
				battle.done();
			}
		}

		/// <summary>
		/// Index i in this list places the object at item id 101 + i. A def of the same name is
		/// registered for each entry.
		/// </summary>
		static readonly string[] ObjectTypes = {"Turret", "MachineGun", "Mortar", "RocketLauncher", "TeslaGun", "LaserGun", "FlameGun", "NeuroMachinegun", "HiddenFlamethrower", "StunRemovingTurret", "Mine", "ShieldGenerator", "Obstacle", "Building"};

		static readonly string[] UnitTypes = {"Unit", "Tank", "FlameThrower", "MachineGunner", "Medic", "Shotgunner"};

		/// <summary>
		/// Actions are fired in this order, one every 1.5 seconds from 4 seconds onward.
		/// </summary>
		static readonly string[] Actions = {"artillery", "flare", "napalm", "enrage", "medkit", "freeze", "smoke", "paratroops"};

		/// <summary>
		/// Every kind of map object, attacking unit and action, attacking and defending heroes with
		/// skills and abilities: a battle the defence wins.
		/// </summary>
		static ProcessResult RunEveryKind(EventLog events)
		{
			Defs defs = new Defs();
			MapDef map = new MapDef();
			map.contour = Contour(0, 0, 50, 0, 50, 50, 0, 50);
			map.deploy = new ContourDef[]{Contour(2, 46, 48, 46, 48, 49, 2, 49)};
			map.wasteland = new ContourDef[0];
			defs.maps = new StringMap();
			defs.maps.set("m", map);
			defs.objects = new StringMap();
			defs.objects.set("hq", ObjectDef("HQ", 4, 300, 0));
			foreach (string type in ObjectTypes)
			{
				// Mines are size 1 with health 10 and damage 20. Shield generators have 50 health,
				// obstacles 10 and buildings 60, all with 0 damage. Every other type is size 2
				// with health 80 and damage 2.
				MapObjectDef def = type == "Mine" ? ObjectDef(type, 1, 10, 20) : type == "ShieldGenerator" ? ObjectDef(type, 2, 50, 0) : type == "Obstacle" ? ObjectDef(type, 2, 10, 0) : type == "Building" ? ObjectDef(type, 3, 60, 0) : ObjectDef(type, 2, 80, 2);
				((MapObjectLevelDef) def.levels.get(1)).duration = 1500;
				((MapObjectLevelDef) def.levels.get(1)).shieldPower = 20;
				def.shotDelay = 300;
				def.period = 800;
				// Shield generators reach 200 and mines 16. Obstacles and buildings get 0, and the
				// rest 90.
				def.rangeMax = type == "ShieldGenerator" ? 200 : type == "Mine" ? 16 : type == "Obstacle" || type == "Building" ? 0 : 90;
				def.projectileSpeed = 3000;
				def.targetSearchPeriod = 500;
				def.targetUpdatePeriod = 1500;
				def.damageRange = 16;
				def.damageDist = 80;
				def.damageAngle = 30;
				def.spread = 50;
				def.removeStunDelay = 300;
				// Every def names the HQ as its shield target, although only the ShieldGenerator
				// is listed as a shielding type.
				def.shieldTarget = "hq";
				defs.objects.set(type, def);
			}
			defs.units = new StringMap();
			foreach (string type in UnitTypes)
			{
				defs.units.set(type, Attacker(type, false, 300, 250));
			}
			defs.heroes = new StringMap();
			defs.heroes.set("hero", Attacker("Unit", true, 280, 300));
			defs.heroes.set("defender", Attacker("Unit", true, 250, 300));
			defs.actions = new StringMap();
			defs.actions.set("deploy", Action(0, 0, 0, null, 0, 0, 0, 0));
			defs.actions.set("deployMark", Action(0, 0, 0, null, 0, 0, 0, 0));
			defs.actions.set("retreat", Action(0, 1000, 0, null, 0, 0, 0, 0));
			defs.actions.set("artillery", Action(300, 500, 200, null, 1000, 20, 3, 24));
			defs.actions.set("flare", Action(100, 0, 0, null, 5000, 0, 0, 24));
			defs.actions.set("napalm", Action(300, 500, 200, null, 1000, 5, 4, 24));
			defs.actions.set("enrage", Action(300, 200, 500, null, 3000, 0, 0, 40));
			defs.actions.set("medkit", Action(300, 200, 500, null, 3000, 30, 0, 40));
			defs.actions.set("freeze", Action(300, 200, 500, null, 3000, 0, 0, 40));
			defs.actions.set("smoke", Action(300, 200, 500, null, 3000, 0, 0, 40));
			defs.actions.set("paratroops", Action(300, 200, 300, "Unit", 500, 0, 3, 0));
			defs.skills = new StringMap();
			defs.skills.set("attack", new evtedor.battle.skills.SkillDef(new evtedor.battle.skills.SkillEffectDef[]{new evtedor.battle.skills.UnitBoostDamage(), new evtedor.battle.skills.TimeLimitedDamageBoost()}));
			defs.skills.set("defense", new evtedor.battle.skills.SkillDef(new evtedor.battle.skills.SkillEffectDef[]{new evtedor.battle.skills.BuildingBoostHealth()}));
			defs.heroAbilityEffects = new StringMap();
			defs.heroAbilityEffects.set("crit", HeroAbilityEffect.Crit(new CritStats(30, 50)));
			defs.heroAbilityEffects.set("stun", HeroAbilityEffect.DamageStun(new DamageStunStats(30, 500)));
			defs.heroAbilityEffects.set("miss", HeroAbilityEffect.DamageMissChance(new DamageMissChanceStats(30, 20, 1000)));
			defs.heroAbilityEffects.set("slow", HeroAbilityEffect.DamageAttackSlow(new DamageAttackSlowStats(30, 20, 1000, false)));
			defs.heroAbilityEffects.set("resurrection", HeroAbilityEffect.Resurrection(50, 30));
			defs.heroAbilityEffects.set("immortality", HeroAbilityEffect.BuildingImmortality(1000));
			defs.heroAbilityEffects.set("attackBoost", HeroAbilityEffect.BuildingAttackBoost(new BuildingAttackBoostStats(10, 3)));
			defs.minUnitMoveSpeedup = 10;
			defs.minUnitShootSpeedup = 10;
			defs.minEnergyGainMultiplier = 1.0;
			defs.mineTriggerInterval = 500;

			InitState state = new InitState();
			state.mapId = "m";
			state.energy = 500000;
			// A fixed seed, so that two runs give identical logs.
			state.seed = 5;
			for (int i = 0; i < UnitTypes.Length; i++)
			{
				// Squad ids run from 1 to 6 in UnitTypes order. Squad 1, the "Unit" squad, is
				// given the attacking hero below.
				SquadState squad = new SquadState(i + 1);
				squad.def = UnitTypes[i];
				squad.count = 4;
				squad.level = 1;
				state.squads.push(squad);
			}
			HeroState hero = new HeroState();
			hero.def = "hero";
			hero.heroId = "7";
			hero.health = 80;
			hero.damage = 5;
			hero.effectRange = 40;
			hero.skills = new Array(new object[]{Skill("attack", 2)});
			hero.abilityEffects = new Array(new object[]{"crit", "stun", "miss", "slow", "resurrection"});
			((SquadState) state.squads.__get(0)).hero = hero;
			HeroState defender = new HeroState();
			defender.def = "defender";
			defender.heroId = "d1";
			defender.x = 25;
			defender.y = 28;
			defender.health = 60;
			defender.damage = 4;
			defender.effectRange = 80;
			defender.skills = new Array(new object[]{Skill("defense", 1)});
			// The defender carries immortality, attack boost and resurrection; the attacking hero
			// has crit, stun, miss, slow and resurrection.
			defender.abilityEffects = new Array(new object[]{"immortality", "attackBoost", "resurrection"});
			state.heroes.push(defender);
			state.objects.push(new ObjectState(100, "hq", 1, "idle", 23, 23, 10000));
			for (int i = 0; i < ObjectTypes.Length; i++)
			{
				// x = 4 + 3i always leaves a remainder of 1 when divided by 3, so y is always 30 +
				// 3 = 33. The fourteen objects stand in one row at x 4, 7, up to 43.
				int x = 4 + i * 3;
				state.objects.push(new ObjectState(101 + i, ObjectTypes[i], 1, "idle", x, 30 + (x % 3) * 3, 10000));
			}
			foreach (string action in new[]{"deploy", "deployMark", "retreat"})
			{
				state.actions.set(action, 1);
			}
			foreach (string action in Actions)
			{
				state.actions.set(action, 1);
			}
			state.environmentalModifiers = new EnvironmentalModifiers();

			Defs storedDefs = (Defs) haxe.Unserializer.run(haxe.Serializer.run(defs));
			InitState storedState = (InitState) haxe.Unserializer.run(haxe.Serializer.run(state));
			storedDefs.init();
			State battle = State.init(storedDefs, storedState, events);
			try
			{
				for (int squad = 1; squad <= UnitTypes.Length; squad++)
				{
					// Squad s deploys at x = 8 + 5s, giving 13, 18 and so on up to 38, all on row
					// 47 inside the 46 to 49 deploy strip.
					battle.execute("deploy", 8 + squad * 5, 47, squad);
				}
				int time = 0;
				while (battle.getResult() == null && time < Defs.MAX_DURATION * 2)
				{
					// Half-second steps, so action times that are multiples of 500 ms are hit
					// exactly.
					time += 500;
					battle.update(time);
					// One action every one and a half seconds from the fourth; a flare marks the
					// first squad's target.
					int next = (time - 4000) / 1500;
					// next is the integer quotient. Time 4000 gives 0 (artillery), 5500 gives 1
					// (flare), and 14500 gives 7 (paratroops). Before 4000 the time check fails
					// first, so the negative quotient is never used.
					if (time >= 4000 && (time - 4000) % 1500 == 0 && next < Actions.Length)
					{
						// All actions target (20, 32). Only the flare passes squad 1 as its
						// argument; the rest pass -1.
						battle.execute(Actions[next], 20, 32, Actions[next] == "flare" ? 1 : -1);
					}
				}
				return battle.getResult();
			}
			finally
			{
				battle.done();
			}
		}

		[Fact]
		public void BattleWithEveryKindOfObjectUnitAndActionEndsTheSameEachTime()
		{
			EventLog first = new EventLog();
			ProcessResult result = RunEveryKind(first);
			// The squads fall to the defence well before the time is up.
			Assert.False(result.victory);
			Assert.True(result.areAllSquadsDead());
			// The defence is expected to wipe out all six squads before MAX_DURATION.
			Assert.True(result.battleTime < Defs.MAX_DURATION);
			Assert.True((int) result.buildingsHealthLeft.get(100) < 10000);
			Assert.Equal(1, first.battleEnds);
			foreach (string action in Actions)
			{
				// Every action must appear as DoAction, which requires the battle to still be
				// running at 14.5 seconds.
				Assert.Contains(" DoAction " + action + " ", first.log.ToString());
			}

			EventLog second = new EventLog();
			RunEveryKind(second);
			// Only the logs are compared, so every logged argument has to repeat exactly between
			// the two runs.
			Assert.Equal(first.log.ToString(), second.log.ToString());
		}

		[Fact]
		public void SerializerRoundTripsBattleDefsAndState()
		{
			string defsData = haxe.Serializer.run(SmallDefs(3));
			Defs defs = (Defs) haxe.Unserializer.run(defsData);
			// Serializing the unserialized defs must give the identical string.
			Assert.Equal(defsData, haxe.Serializer.run(defs));
			MapObjectDef turret = (MapObjectDef) defs.objects.get("turret");
			Assert.Equal("Turret", turret.battleType);
			Assert.Equal(96, turret.rangeMax);
			Assert.Equal(3, ((MapObjectLevelDef) turret.levels.get(1)).damage);
			Assert.Equal(150, ((UnitDef) defs.units.get("rifleman")).rangeMax);
			// Vertex index 2 is the third x, y pair of the deploy contour, which is (38, 39).
			Vec2 corner = (Vec2) ((MapDef) defs.maps.get("m1")).deploy[0].verts.__get(2);
			Assert.Equal(38, corner.x);
			Assert.Equal(39, corner.y);

			string stateData = haxe.Serializer.run(SmallState(4));
			InitState state = (InitState) haxe.Unserializer.run(stateData);
			Assert.Equal(stateData, haxe.Serializer.run(state));
			Assert.Equal("m1", state.mapId);
			SquadState squad = (SquadState) state.squads.__get(0);
			Assert.Equal(7, squad.id);
			Assert.Equal(4, squad.count);
			// Objects keep their push order, so index 1 is the turret with id 102.
			ObjectState turretState = (ObjectState) state.objects.__get(1);
			Assert.Equal(102, turretState.id);
			Assert.Equal(22, turretState.y);
			Assert.Equal(10000, turretState.health);
			Assert.Equal(1, (int) state.actions.get("deploy"));
		}
	}
}
