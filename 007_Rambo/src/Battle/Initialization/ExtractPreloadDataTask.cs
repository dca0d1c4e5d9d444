/*
 * Walks a battle's initial state and definitions and collects, into de-duplicating sets, every id
 * the battle will need to preload. It covers unit and hero definitions, battle types, hero ability
 * and skill effects, actions and the map's deploy transport. The work happens synchronously inside
 * Start, and the sets are exposed read-only for later loading tasks to consume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using Rambo.Battle;
using Rambo.Common;
using evtedor.battle;
using Rambo.Initialization;

namespace Rambo.Battle.Initialization
{
	/// <summary>
	/// Every set is a HashSet, so an id that is reached through several paths is stored once.
	/// </summary>
	public class ExtractPreloadDataTask : ILoadingTask
	{
	  private readonly IBattleDataProvider _battleDataProvider;	
	  private readonly HashSet<string> _unitDefIds = new HashSet<string>();
	  private readonly HashSet<string> _heroDefIds = new HashSet<string>();
	  private readonly HashSet<string> _battleTypes = new HashSet<string>();
	  private readonly HashSet<string> _heroAbilityEffects = new HashSet<string>();
	  private readonly HashSet<string> _heroSkillEffects = new HashSet<string>();
	  private readonly HashSet<string> _actionDefIds = new HashSet<string>();
	  private readonly HashSet<string> _transports = new HashSet<string>();

	  public ExtractPreloadDataTask(IBattleDataProvider battleDataProvider)
	  {
	    _battleDataProvider = battleDataProvider;
	  }

	  public Action<ILoadingTask> Complete { get; set; }
	  public Action<ILoadingTask> Error { get; set; }
	  public int Weight { get; private set; }
	  public string ErrorMsg { get; private set; }
	  public float Progress
	  {
	    // A progress of -1 with no loading text means the task does not report partial progress.
	    get { return -1; }
	  }
	  public string LoadingText
	  {
	    get { return null; }
	  }
	  public bool SendLoadingEvent { get; private set; }
	  public string ErrorCode
	  {
	    get { return "ExPD"; }
	  }
	  public IEnumerable<string> Transports
	  {
	    get { return _transports; }
	  }
	  public IEnumerable<string> UnitDefIds
	  {
	    get { return _unitDefIds; }
	  }
	  public IEnumerable<string> HeroDefIds
	  {
	    get { return _heroDefIds; }
	  }
	  public IEnumerable<string> ActionDefIds
	  {
	    get { return _actionDefIds; }
	  }
	  public IEnumerable<string> BattleTypes
	  {
	    get { return _battleTypes; }
	  }
	  public IEnumerable<string> HeroAbilityEffects
	  {
	    get { return _heroAbilityEffects; }
	  }
	  public IEnumerable<string> HeroSkillEffects
	  {
	    get { return _heroSkillEffects; }
	  }

    /// <summary>
    /// Adds each ability effect listed on a unit; a unit with no ability-effect array adds nothing.
    /// </summary>
    void RegisterUnitHeroAbilityEffect(UnitDef unit)
	  {
	    if (unit.abilityEffects == null)
		    return;

	    var length = unit.abilityEffects.length;
	    for(var i = 0; i < length; ++i)
			_heroAbilityEffects.Add((string)unit.abilityEffects[i]);
	  }

	  /// <summary>
	  /// Iterates from the last index down to 0, and every spawned unit is registered without a
	  /// level, so the recursion stops after one nesting step.
	  /// </summary>
	  void RegisterSpawnedUnits(haxe.root.Array units)
	  {
	    var unitIndex = units.length;
	    while (--unitIndex >= 0)
	    {
	      var spawnedUnit = (SpawnedUnitDef)units[unitIndex];
	      var unit = _battleDataProvider.Defs.units.get(spawnedUnit.unitId) as UnitDef;
	      RegisterUnit(unit);
	    }
	  }

		/// <summary>
		/// On-death spawns are optional and are registered only when present, after the regular
		/// spawns.
		/// </summary>
		void RegisterSpawnedUnits(SpawnedUnitsDef def)
		{
			RegisterSpawnedUnits(def.spawnedUnitsDef);

			if (def.ondeathSpawnedUnitsDef == null)
				return;

			RegisterSpawnedUnits(def.ondeathSpawnedUnitsDef);
		}

		/// <summary>
		/// Without a level only the battle type and ability effects are recorded; with a level,
		/// that level's spawned units are followed too.
		/// </summary>
		void RegisterUnit(UnitDef unit, int? level = null)
	  {
      _battleTypes.Add(unit.battleType);
      RegisterUnitHeroAbilityEffect(unit);

      if (!level.HasValue) 
				return;

      var unitLevel = (UnitLevelDef)unit.levels.get(level.Value);
      if (unitLevel.spawnedUnitsDef == null) 
				return;

      RegisterSpawnedUnits(unitLevel.spawnedUnitsDef);
	  }

		/// <summary>
		/// Militia-type hero effects also pull in their summoned unit's ability effects; every
		/// effect id is added regardless of its type.
		/// </summary>
		void RegisterHeroEffects(haxe.root.Array sourceEffects)
		{
			var length = sourceEffects.length;
			for (var i = 0; i < length; ++i)
			{
				var sourceEffect = (string)sourceEffects[i];
        var abilityEffect = _battleDataProvider.Defs.heroAbilityEffects.get(sourceEffect) as HeroAbilityEffect_Militia;
				if (abilityEffect != null)
				{
          var militiaEffect = abilityEffect;
          var unit = _battleDataProvider.Defs.units.get(militiaEffect.stats.unitId) as UnitDef;
				  RegisterUnitHeroAbilityEffect(unit);
				}

				_heroAbilityEffects.Add(sourceEffect);
			}
		}

		/// <summary>
		/// Records the hero's definition, its battle type, its ability effects and its skill
		/// effects, in that order.
		/// </summary>
		void RegisterHero(HeroState state)
	  {
			if (!_heroDefIds.Contains(state.def))
				_heroDefIds.Add(state.def);

			var hero = _battleDataProvider.Defs.heroes.get(state.def) as UnitDef;
			_battleTypes.Add(hero.battleType);

      RegisterHeroEffects(state.abilityEffects);
      RegisterSkillStates(state.skills);
		}

		/// <summary>
		/// Only each skill's def id is kept, in the skill-effect set.
		/// </summary>
		void RegisterSkillStates(haxe.root.Array skills)
		{
			var length = skills.length;
			for (var i = 0; i < length; ++i)
			{
				var skillState = (HeroSkillState)skills[i];
				_heroSkillEffects.Add(skillState.def);
			}
		}

		void RegisterHeroes(haxe.root.Array heroes)
	  {
		var length = heroes.length;
		for(var i = 0; i < length; ++i)
		{
			var state = (HeroState)heroes[i];
			RegisterHero(state);
		}
	  }

		/// <summary>
		/// A squad may carry a unit, a hero or both, and each part is registered independently;
		/// units here are registered with the squad's level.
		/// </summary>
		void RegisterSquads(haxe.root.Array squads)
		{
			var length = squads.length;
			for (var i = 0; i < length; i++)
			{
				var squad = (SquadState)squads.__unsafe_get(i);
				if (squad.def != null)
				{
					var unit = _battleDataProvider.Defs.units.get(squad.def) as UnitDef;
					RegisterUnit(unit, squad.level);
				}
				if (squad.hero != null)
					RegisterHero(squad.hero);
			}
		}

		/// <summary>
		/// If the key iterator is not a string-map iterator, nothing is registered; actions tied to
		/// a unit also register that unit without a level.
		/// </summary>
		void RegisterActions(haxe.IMap actions)
	  {
	    var it = actions.keys() as haxe.ds._StringMap.StringMapKeyIterator;
	    if (it == null)
			return;

	    while (it.hasNext())
	    {
        var actionId = it.next();
        _actionDefIds.Add(actionId);

        var actionDef = (ActionDef) _battleDataProvider.Defs.actions.get(actionId);
	      var unitId = actionDef.unit;
	      if (unitId == null) continue;
        
		      var unit = _battleDataProvider.Defs.units.get(unitId) as UnitDef;
			    RegisterUnit(unit);
	    }
	  }

		/// <summary>
		/// A map id missing from the definitions throws, and the exception leaves Start before
		/// Complete is invoked.
		/// </summary>
		void RegisterTransport(string mapId)
	  {
		var location = _battleDataProvider.Defs.maps.get(mapId) as evtedor.battle.MapDef;
		if(location == null)
			throw new Exception("Отсутствует деф локации " + mapId);

	    _transports.Add(location.deployTransport);
	  }

		/// <summary>
		/// Collects every unit definition key, not only the units used by this battle.
		/// </summary>
		void RegisterUnitDefs(haxe.IMap unitDefs)
	  {
	    var it = (haxe.ds._StringMap.StringMapKeyIterator)unitDefs.keys();
			while (it.hasNext())
	    {
	      var unitDefId = it.next();
        _unitDefIds.Add(unitDefId);
      }
	  }

	  /// <summary>
	  /// Runs synchronously; Complete fires only after every register step succeeds, and Error is
	  /// never invoked by this task.
	  /// </summary>
	  public void Start()
	  {
			RegisterModifiers(_battleDataProvider.InitState.environmentalModifiers);
			RegisterSquads(_battleDataProvider.InitState.squads);
		  RegisterHeroes(_battleDataProvider.InitState.heroes);
		  RegisterActions(_battleDataProvider.InitState.actions);
		  RegisterTransport(_battleDataProvider.InitState.mapId);
		  RegisterUnitDefs(_battleDataProvider.Defs.units);

			if (Complete != null)
				Complete(this);
	  }

		/// <summary>
		/// Attack and defense modifiers are stored as skill effects, while defense abilities go
		/// through the hero-effect path, including militia units.
		/// </summary>
		private void RegisterModifiers(EnvironmentalModifiers environmentalModifiers)
		{
			RegisterSkillStates(environmentalModifiers.attack);
			RegisterSkillStates(environmentalModifiers.defense);
			RegisterHeroEffects(environmentalModifiers.defenseAbilities);

		}

		public void Stop()
	  {
	  }
	}
}
