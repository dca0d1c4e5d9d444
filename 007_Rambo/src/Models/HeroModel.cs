/*
 * Wraps one hero's data record from the shared logic and turns its change notifications into C#
 * events. The constructor subscribes to the record and to the logic's ability notifications, then
 * runs the handlers once to seed the cached state. Dispose undoes those subscriptions and drops
 * all listeners. Death is modelled as a global tick scheduled at the record's death end time. When
 * that tick fires, the hero stops counting as dead, and an owned hero also sends a death-tick
 * command. Power, cost and level questions are forwarded to the shared logic queries and the defs.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Rambo.Resources;
using Rambo.Extension;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo;
using lanvetor.rambo.client.queries;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using Rambo.HeroAbilities;

namespace Rambo.Models
{
  public class HeroModel : IDisposable
  {
    private readonly ISharedLogic _logic;
    private readonly IDataCenter _dataCenter;
    private readonly bool _own;
    /// <summary>
    /// Last expertise values seen, compared against the record on each change. The level starts at
    /// -1, the same default the handler uses for a null level, so a hero with no level yet does not
    /// count as a level change.
    /// </summary>
    private int _expertisePoints;
    private int _expertiseLevel = -1;
    /// <summary>
    /// Non-null exactly while a death timer is pending, and Dead is derived from it.
    /// </summary>
    private ITickEvent _deathTick;

    public readonly Hero Data;
    public readonly HeroDef Def;
    public readonly HeroRentModel RentData;

    public readonly int Id;
    public readonly int CollectionId;

    public List<SlotSkillData> SlotSkills { get; private set; }

    public class SlotSkillData
    {
      public string SkillId;
      public int Level;
      public SlotSkillData( string skillId, int level )
      {
        SkillId = skillId;
        Level = level;
      }
    }

    public event Action<bool> DeadChanged;
    public event Action SkillSlotsChanged;
    public event Action RareSkillChanged;
    public event Action HeroNpcChainSlotIdChanged;
    public event Action<int> ExpertiseLevelChanged;
    public event Action<int> ExpertisePointsChanged;
    public event Action AbilitiesChanged;

    public string HeroRareType { get { return DefTools.GetHeroType( Def ); } }

    /// <summary>
    /// Indexes heroFuses directly by fusionCounter, whereas GetEffectRadius reads through
    /// GetByIndexOrLast.
    /// </summary>
    public double DeadDuration => _logic.Defs.heroFuses[Data.fusionCounter].deathCooldown;
    public bool Dead => _deathTick != null;
    public bool IsAvailable => _logic.Queries.IsHeroAvailable(Id, _logic.TimeProvider.GetTime());

    public class HeroLocalData
    {
      [JsonName( "ViewedInSession" )] public int ViewedInSession;
      [JsonName( "Touched" )] public bool Touched;
    }

    public HeroModel( Hero data,
                      ISharedLogic logic,
                      IDataCenter dataCenter,
                      IEventDispatcher eventDispatcher,
                      bool own,
                      int collectionId )
    {
      _logic = logic;
      _dataCenter = dataCenter;
      _own = own;
      CollectionId = collectionId;

      Id = data.heroId;
      Data = data;

      // The rent sub-model makes its own subscriptions and is disposed together with this model.
      RentData = new HeroRentModel( data, own, logic, dataCenter, eventDispatcher );

      Def = _logic.Defs.heroes[Data.defId];

      Data.rareSkillIdChanged += OnRareSkillChanged;
      OnRareSkillChanged( Data.rareSkillId );

      Data.skillSlotsChanged += OnSkillSlotsChanged;
      // Seeding call: it builds SlotSkills from the current slots before any listener exists.
      OnSkillSlotsChanged( Data.skillSlots );

      Data.deathEndTimeChanged += OnDeathEndTimeChanged;
      // Schedules the death tick only when the record already has a death end time.
      SetDeathEndTime( data.deathEndTime );

      Data.expertisePointsChanged += OnExpertisePointsChanged;
      // The argument is ignored by the handler, so null only triggers reading the current values
      // into the cache.
      OnExpertisePointsChanged( null );

      Data.npcChainIdChanged += OnNpcChainIdChanged;

      _logic.HeroAbilitiesChanged += OnHeroAbilitiesChanged;
    }

    private void OnNpcChainIdChanged( string npcChainId )
    {
      if ( HeroNpcChainSlotIdChanged != null )
          HeroNpcChainSlotIdChanged();
    }

    private void OnHeroAbilitiesChanged( int heroId )
    {
      if( heroId == Data.heroId && AbilitiesChanged != null )
        AbilitiesChanged();
    }

    /// <summary>
    /// Reads the current values from Data, not from the argument. A level change takes precedence
    /// over a points change. Example: cached level 2 with 40 points, record level 3 with 5 points
    /// gives only ExpertiseLevelChanged(3). Same level with 40 going to 55 points gives
    /// ExpertisePointsChanged(15). The cache is updated even when no event is raised.
    /// </summary>
    private void OnExpertisePointsChanged( int? points )
    {
      int currentPoints = Data.expertisePoints.GetValueOrDefault();
      int currentLevel = Data.expertiseLevel.GetValueOrDefault( -1 );

      if( currentLevel != _expertiseLevel && ExpertiseLevelChanged != null )
      {
        ExpertiseLevelChanged( currentLevel );
      }
      else if( currentPoints != _expertisePoints && ExpertisePointsChanged != null )
      {
        ExpertisePointsChanged( currentPoints - _expertisePoints );
      }

      _expertisePoints = currentPoints;
      _expertiseLevel = currentLevel;
    }

    /// <summary>
    /// Rebuilds the list from scratch. A null array leaves SlotSkills null, while an empty array
    /// gives an empty list. The old list is cleared first, so anyone still holding it sees it
    /// empty.
    /// </summary>
    private void OnSkillSlotsChanged(SlotSkillItem[] newSlotSkills)
    {
      if ( SlotSkills != null )
      {
        SlotSkills.Clear();
        SlotSkills = null;
      }

      if ( newSlotSkills != null )
      {
        SlotSkills = new List<SlotSkillData>();
        foreach (SlotSkillItem val in newSlotSkills)
        {
          SlotSkills.Add(new SlotSkillData(val.skillId, val.level));
        }
      }

      if ( SkillSlotsChanged != null )
      {
        SkillSlotsChanged();
      }
    }

    private void OnRareSkillChanged( string rareSkill )
    {
      if ( RareSkillChanged != null )
      {
        RareSkillChanged();
      }
    }

    private void OnDeathEndTimeChanged( double? deathEndTime )
    {
      // Disposing before rescheduling keeps at most one death tick pending. DeadChanged then
      // reports the state after rescheduling.
      DisposeDeathTick();
      SetDeathEndTime( deathEndTime );
      if ( DeadChanged != null )
        DeadChanged( Dead );
    }

    /// <summary>
    /// Death start is deathEndTime minus DeadDuration, and the result is now minus that start.
    /// Example: end 1000, duration 300, now 800 gives a start of 700 and an elapsed time of 100.
    /// Requires deathEndTime to be set, because .Value on a null nullable throws.
    /// </summary>
    public int GetElapsedDeathTime()
    {
      var deathPassedDuration = Data.deathEndTime - DeadDuration;
      var elapsedDeathTime = _logic.TimeProvider.GetTime() - deathPassedDuration;
      return (int)elapsedDeathTime.Value;
    }

    /// <summary>
    /// Key -1 marks the base skill and the rare skill. Slot skills get their index in SlotSkills,
    /// which GetSkillDescription takes as talantIndex. Example: base a, rare b, slots [c, d] gives
    /// (-1,a), (-1,b), (0,c), (1,d).
    /// </summary>
    public List<KeyValuePair<int, string>> GetAllSkillsList()
    {
      var allSkillList = new List<KeyValuePair<int, string>>();
      allSkillList.Add(new KeyValuePair<int, string>(-1, Def.skillId));

      if(Data.rareSkillId != null)
        allSkillList.Add(new KeyValuePair<int, string>(-1, Data.rareSkillId));

      if ( SlotSkills != null )
      {
        int index = 0;
        foreach ( var skill in SlotSkills )
          allSkillList.Add(new KeyValuePair<int, string>(index++, skill.SkillId ));
      }
      
      return allSkillList;
    }

    /// <summary>
    /// Checks the base skill, then each slot skill, then the ability effects, and returns at the
    /// first ranged building boost found.
    /// </summary>
    public bool HasRangedSkillEffect()
    {
      var heroSkill = GetSkillDef( Def.skillId );
      if ( IsRangedBuildingBoostSkill( heroSkill ) )
      {
        return true;
      }
      
      if ( SlotSkills != null )
      {
        foreach ( var slotSkill in SlotSkills )
        {
          var slotHeroSkill = GetSkillDef( slotSkill.SkillId );
          if ( IsRangedBuildingBoostSkill( slotHeroSkill ) )
          {
            return true;
          }
        }   
      }

      if( HasRangedAbilityEffect() )
        return true;

      return false;
    }

    private bool HasRangedAbilityEffect()
    {
      // Ability effect names are resolved against the shared logic defs, so each name must exist
      // in heroAbilityEffects or the lookup fails.
      string[] abilityEffects = HeroAbilitiesHelper.GetHeroAbilityEffects( Data, _own, _logic );
      foreach( var effectName in abilityEffects )
      {
        var effectDef = _logic.Defs.heroAbilityEffects[ effectName ];

        if( DefTools.IsRangedBuildingBoost( effectDef.effect ) )
          return true;
      }

      return false;
    }

    private static bool IsRangedBuildingBoostSkill( HeroSkillDef skillDef )
    {
      for ( var effectIdx = 0; effectIdx < skillDef.effects.Length; ++effectIdx )
      {
        var effect = skillDef.effects[ effectIdx ];
        if ( DefTools.IsRangedBuildingBoost( effect, false ) )
        {
          return true; 
        }
      }

      return false;
    }

    public int GetEffectRadius()
    {
      return _dataCenter.Defs.heroFuses.GetByIndexOrLast( Data.fusionCounter ).effectRadius;
    }

    private void SetDeathEndTime( double? deathEndTime )
    {
      if ( deathEndTime != null )
      {
        // AddAt fires OnDeathTickComplete at the absolute time deathEndTime.
        _deathTick = _logic.GlobalTicks.AddAt( deathEndTime.Value, OnDeathTickComplete );
      }
    }

    private void OnDeathTickComplete()
    {
      // Disposing first makes Dead false right away. Only the owning client sends the death
      // command, and other clients just clear their local timer.
      DisposeDeathTick();
      if ( _own )
        _logic.Commands.TickHeroDeath( Data.heroId );
    }

    public bool CanFuse()
    {
      // fusionCounter indexes heroFuses, so the last index is the final fusion. Example: with 5
      // entries, counters 0 to 3 can fuse and 4 cannot.
      return Data.fusionCounter < _logic.Defs.heroFuses.Length - 1;
    }

    public int CalculateSkillPowerForView( string skillId, int effectIndex )
    {
      var fusionCounter = Data.fusionCounter;
      return DefTools.CalculateSkillPowerForView( _logic, skillId, fusionCounter, effectIndex );
    }

    public int CalculateSlotSkillPowerForView( string skillId, int level, int effectIndex )
    {
      return DefTools.CalculateSlotSkillPowerForView( _logic, skillId, level, effectIndex );
    }

    public float CalculateSkillPower( int effectIndex )
    {
      return (float)_logic.Queries.CalculateSkillPower( Def.skillId, Data.fusionCounter, effectIndex );
    }

    public float CalculateSlotSkillPower( string skillId, int level, int effectIndex )
    {
      return (float)_logic.Queries.CalculateSlotSkillPower( skillId, level, effectIndex );
    }

    public HeroSkillDef GetSkillDef( string skillId )
    {
      return _dataCenter.Defs.heroSkills[skillId];
    }

    /// <summary>
    /// With talantIndex -1, describes skillId at the hero's fusion counter. Otherwise skillId is
    /// ignored, and the slot skill at that index is described at its own level. The index must lie
    /// within SlotSkills, and an empty string is returned when there are no slots.
    /// </summary>
    public string GetSkillDescription( string skillId, bool shortDesc, int talantIndex = -1 )
    {
      if ( talantIndex == -1 )
      {
        return skillId.GetSkillDescription( Data.fusionCounter, false, _logic, shortDesc );
      }

      if ( SlotSkills != null )
      {
        var slotSkill = SlotSkills[talantIndex];
        return slotSkill.SkillId.GetSkillDescription( slotSkill.Level, true, _logic, shortDesc );
      }

      return string.Empty;
    }

    /// <summary>
    /// reason is filled only when boosting is blocked, with the max-level query result. Otherwise
    /// it is null.
    /// </summary>
    public bool CanBoost(out ReturnType_getMaxHeroLevel reason)
    {
      var maxHeroLevel = _logic.Queries.GetMaxHeroLevel(Data.heroId);
      if (Data.level >= maxHeroLevel.level)
      {
        reason = maxHeroLevel;
        return false;
      }

      reason = null;
      return true;
    }
    
    private void DisposeDeathTick()
    {
      if ( _deathTick != null )
      {
        _deathTick.Dispose();
        _deathTick = null;
      }
    }

    public void Dispose()
    {
      // Unsubscribes exactly the handlers attached in the constructor, so the record no longer
      // keeps this model alive.
      Data.rareSkillIdChanged -= OnRareSkillChanged;
      Data.skillSlotsChanged -= OnSkillSlotsChanged;
      Data.deathEndTimeChanged -= OnDeathEndTimeChanged;
      Data.expertisePointsChanged -= OnExpertisePointsChanged;
      Data.npcChainIdChanged -= OnNpcChainIdChanged;
      if( SlotSkills != null )
      {
        SlotSkills.Clear();
        SlotSkills = null;
      }
      DisposeDeathTick();
      RentData.Dispose();
      _logic.HeroAbilitiesChanged -= OnHeroAbilitiesChanged;
      // Runs last, dropping listener references so no further events reach them.
      ClearEvents();
    }

    private void ClearEvents()
    {
      DeadChanged = null;
      SkillSlotsChanged = null;
      RareSkillChanged = null;
      HeroNpcChainSlotIdChanged = null;
      ExpertiseLevelChanged = null;
      ExpertisePointsChanged = null;
      AbilitiesChanged = null;
    }

    public PlayerResources CalculateSpeedUpCost()
    {
      // The time left is truncated to int before the cost query. Like GetTimeLeft, this requires
      // deathEndTime to be set.
      return PlayerResources.Create( _logic.Queries.GetSpeedUpCost( (int)GetTimeLeft(), DeadDuration, "hero" ) );
    }

    public long GetTimeLeft()
    {
      // Example: end 1000 and now 800 gives 200. The value goes negative after the end time.
      return (long)(Data.deathEndTime.Value - _logic.TimeProvider.GetTime());
    }

    public void SpeedUp()
    {
      if (!_own)
      {
        throw new Exception("Нельзя вызывать SpeedUp для чужих героев");
      }
      _logic.Commands.SpeedUpHeroDeath( Data.heroId );
    }

    public bool IsNew()
    {
      // isNew is nullable, and null counts as not new.
      return Data.isNew == true;
    }

    public void View()
    {
      if (Data.isNew != true) return;
      // The command is sent only for heroes still flagged new, so repeated views do not resend it.
      _logic.Commands.MarkHeroAsViewed( Data.heroId );
    }

    public int CalculateSacrificeExp( int acceptorHeroId )
    {
      return _logic.Queries.CalculateHeroSacrificeExp( Data.heroId, acceptorHeroId );
    }

    public HeroAbilityBonusData[] GetAbilitySetBonuses()
    {
      return HeroAbilitiesHelper.getHeroAbilitySetBonuses( Data, _own, _logic );
    }

    /// <summary>
    /// Sums boostHealth and boostAttack over all ability effects, counting null boosts as 0.
    /// Example: effects with health 0.1, and with health 0.2 plus attack 0.05, give (0.3, 0.05).
    /// Passes false as the ownership flag, while HasRangedAbilityEffect passes _own.
    /// </summary>
    public MapItemStatModifier GetAbilityStatModifier()
    {
      var health = 0.0;
      var attack = 0.0;

      var effectNames = HeroAbilitiesHelper.GetHeroAbilityEffects( Data, false, _logic );
      foreach( var effectName in effectNames )
      {
        var effectDef = _logic.Defs.heroAbilityEffects[ effectName ];
        health += effectDef.effect.boostHealth == null ? 0 : effectDef.effect.boostHealth.Value;
        attack += effectDef.effect.boostAttack == null ? 0 : effectDef.effect.boostAttack.Value;
      }

      return new MapItemStatModifier( health, attack );
    }
  }
}
