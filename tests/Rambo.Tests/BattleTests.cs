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
			public readonly StringBuilder log = new StringBuilder();

			public int battleEnds;

			public int unitsCreated;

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
			public void UnitResurrect(int unitId, Array healedUnits, Array healedMapItems) { Add("UnitResurrect", unitId, healedUnits, healedMapItems); }
			public void UnitEnterEffectState(int unitId, EffectState state) { Add("UnitEnterEffectState", unitId, state); }
			public void UnitLeaveEffectState(int unitId, EffectState state) { Add("UnitLeaveEffectState", unitId, state); }
			public void DoAction(string actionName, Vec2f pos, int arg, int cdEnd) { Add("DoAction", actionName, pos, arg, cdEnd); }
			public void StartFX(string actionName, int id, IFxDataProvider fxDataProvider, Vec2f pos, Array args) { Add("StartFX", actionName, id, pos); }
			public void StopFX(int id) { Add("StopFX", id); }
			public void BattleEnd() { battleEnds++; Add("BattleEnd"); }
		}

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
			state.energy = 10000;
			SquadState squad = new SquadState(7);
			squad.def = "rifleman";
			squad.count = riflemen;
			squad.level = 1;
			state.squads.push(squad);
			state.objects.push(new ObjectState(101, "hq", 1, "idle", 18, 18, 10000));
			state.objects.push(new ObjectState(102, "turret", 1, "idle", 15, 22, 10000));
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
			Defs storedDefs = (Defs) haxe.Unserializer.run(haxe.Serializer.run(defs));
			InitState storedState = (InitState) haxe.Unserializer.run(haxe.Serializer.run(state));
			storedDefs.init();
			State battle = State.init(storedDefs, storedState, events);
			try
			{
				battle.execute("deploy", 20.0, 37.0, 7);
				int time = 0;
				while (battle.getResult() == null && time < Defs.get_MAX_DURATION() * 2)
				{
					time += 1000;
					battle.update(time);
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
			return (SquadResult) result.squads.get(7);
		}

		[Fact]
		public void StoredBattleRunsToTheResultItsInputDecidesTheSameEachTime()
		{
			EventLog first = new EventLog();
			ProcessResult won = Run(SmallDefs(1), SmallState(5), first, null);
			Assert.True(won.victory);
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
			ProcessResult retreated = Run(SmallDefs(1), SmallState(5), events, battle => battle.execute("retreat", 0.0, 0.0, null));
			Assert.False(retreated.victory);
			Assert.Equal(10000, (int) retreated.buildingsHealthLeft.get(101));
			Assert.Equal(0, Squad(retreated).losses.units);
			Assert.False(retreated.areAllSquadsDead());
			Assert.Contains(" UnitRetreat ", events.log.ToString());
		}

		[Fact]
		public void SerializerRoundTripsBattleDefsAndState()
		{
			string defsData = haxe.Serializer.run(SmallDefs(3));
			Defs defs = (Defs) haxe.Unserializer.run(defsData);
			Assert.Equal(defsData, haxe.Serializer.run(defs));
			MapObjectDef turret = (MapObjectDef) defs.objects.get("turret");
			Assert.Equal("Turret", turret.battleType);
			Assert.Equal(96, turret.rangeMax);
			Assert.Equal(3, ((MapObjectLevelDef) turret.levels.get(1)).damage);
			Assert.Equal(150, ((UnitDef) defs.units.get("rifleman")).rangeMax);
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
			ObjectState turretState = (ObjectState) state.objects.__get(1);
			Assert.Equal(102, turretState.id);
			Assert.Equal(22, turretState.y);
			Assert.Equal(10000, turretState.health);
			Assert.Equal(1, (int) state.actions.get("deploy"));
		}
	}
}
