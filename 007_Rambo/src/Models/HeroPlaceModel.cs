/*
 * Map-item model for a placed hero. The constructor finds the matching HeroModel in the data
 * center's hero collections, searching differently in the carrier game state. While the hero is
 * known, it keeps a list of short skill descriptions shown as the object's bonus texts. The list
 * is rebuilt whenever the hero's rare skill, slot skills or fusion counter change. Move, remove
 * and storage operations go through the map item location, and the perk getters let PerkSource
 * accumulate bonuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Rambo.Resources;
using Elravan.Server;
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.Perks;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using Rambo.Utils;
using evtedor.modules.perks;
using lanvetor;
using lanvetor.rambo;
using lanvetor.rambo.client.queries;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models
{
  public class HeroPlaceModel : MapItemModel<HeroPlaceDef, MapItemLevelDef>
  {
    public readonly int HeroId;
    public readonly int OwnerId;
    public readonly HeroModel Hero;

    private List<string> _bonusTexts;
    
    public HeroPlaceModel(HeroPlace item,
                          HeroPlaceDef def,
                          ISharedLogic sharedLogic,
                          ITickScheduler tickScheduler,
                          ObstaclesController obstaclesController,
                          IDataCenter dataCenter)
    : base( item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter )
    {
      HeroId = item.heroId;

      // In the carrier state, an owner id selects the hero from ClanHeroes, parsed with int.Parse,
      // which throws on non-numeric text. Without one, the current-location hero is tried first,
      // then a clan hero standing on this map item.
      if( GameStateTools.IsCarrier( GameStateManager.GameState ) )
      {
        if( item.ownerId != null )
        {
          OwnerId = int.Parse( item.ownerId );
          _dataCenter.HeroesModel.ClanHeroes.TryGetValue( OwnerId, out Hero );
        }
        else
        {
          _dataCenter.HeroesModel.CurrentLocationHeroes.TryGetValue( HeroId, out Hero );
          if ( Hero == null && _dataCenter.HeroesModel.ClanHeroes != null )
            Hero = _dataCenter.HeroesModel.ClanHeroes.FirstOrDefault( h => h.Value.Data.mapItemId == item.itemId && h.Value.Data.mapItemId != null ).Value;
        }
      }
      else
      {
        _dataCenter.HeroesModel.CurrentLocationHeroes.TryGetValue( HeroId, out Hero );
      }

      // A failed lookup leaves Hero null, and then no handlers are attached.
      if( Hero != null )
      {
        Hero.RareSkillChanged += UpdateBoostStats;
        Hero.SkillSlotsChanged += UpdateBoostStats;
        Hero.Data.fusionCounterChanged += OnFusionCounterChanged;
        
        UpdateBoostStats();
      }
    }

    /// <summary>
    /// Called only once Hero is known. Each call builds a new list, and the previous one is
    /// cleared, so an earlier GetObjectBonusTexts result goes empty.
    /// </summary>
    private void UpdateBoostStats()
    {
      var isCarrier = GameStateTools.IsCarrier( GameStateManager.GameState );
      
      if ( _bonusTexts != null )
      {
        _bonusTexts.Clear();
        _bonusTexts = null;
      }

      _bonusTexts = new List<string>();

      var heroBoostList = Hero.GetAllSkillsList();
      // Each entry's Key is -1 for the base or rare skill, and the slot index for slot skills. It
      // is passed on as talantIndex when describing the skill.
      for ( var accumulatedProbabilityIndex = 0; accumulatedProbabilityIndex < heroBoostList.Count; ++accumulatedProbabilityIndex )
      {
        var skillKV = heroBoostList.ElementAt( accumulatedProbabilityIndex );
        var skillDef = _dataCenter.Defs.heroSkills[skillKV.Value];

        // Attack skills are never listed. Clan skills are listed only in the carrier state, and
        // defense skills only outside it.
        if (skillDef.IsAttack()
         || (skillDef.IsClan() && !isCarrier)
         || (skillDef.IsDefense() && isCarrier))
          continue;

        if (isCarrier)
        {
          // A range building boost with an empty defId is treated as a radius boost here.
          bool hasGradiusBoost = skillDef.effects.Any(effect =>
                                                          effect.rangeBuildingBoost != null &&
                                                          string.IsNullOrEmpty(effect.rangeBuildingBoost.defId));

          // In the carrier state, a remaining skill is listed only if it is a clan skill or has
          // such a boost. The continue skips the non-carrier rule below.
          if (skillDef.IsClan() || hasGradiusBoost)
            _bonusTexts.Add(Hero.GetSkillDescription(skillKV.Value, true, skillKV.Key));
          continue;
        }

        // Outside the carrier state, a skill is listed if any of its effects is a ranged building
        // boost, an active resource boost or an ability multiplier boost.
        if ( IsSkillDescriptionRequired( skillDef ) )
          _bonusTexts.Add( Hero.GetSkillDescription( skillKV.Value, true, skillKV.Key ) );
      }
      
      OnBoostStatsChanged();
    }

    private bool IsSkillDescriptionRequired( HeroSkillDef skillDef )
    {
      foreach( var effectDef in skillDef.effects )
        if( IsEffectRequired( effectDef ) )
          return true;

      return false;
    }

    private bool IsEffectRequired( HeroSkillEffectDef effectDef )
    {
      return IsBuildingBoostEffect( effectDef ) || IsActiveResourceBoostEffect( effectDef ) || IsAbilityEffect( effectDef );
    }

    private bool IsBuildingBoostEffect( HeroSkillEffectDef effectDef )
    {
      return DefTools.IsRangedBuildingBoost( effectDef, true );
    }

    /// <summary>
    /// A resource boost counts on the player's primary map. Elsewhere it counts only if the current
    /// cell is a mine cell whose rate includes that resource. The `as` cast makes any other cell
    /// type null, so the result is false.
    /// </summary>
    private bool IsActiveResourceBoostEffect( HeroSkillEffectDef effectDef )
    {
      if( effectDef.resGenIncrease == null )
        return false;

      GameData globalGameData = _dataCenter.Data;
      if( globalGameData.self.primaryMap == globalGameData.map.id )
        return true;

      string cellId = globalGameData.map.cellId;
      var selectedCell = cellId == null ? null : _dataCenter.Defs.globalMap.cells[cellId] as GlobalMapCellMineDef;
      return selectedCell != null && selectedCell.rate.ContainsKey( effectDef.resGenIncrease.resourceId );
    }

    private bool IsAbilityEffect( HeroSkillEffectDef effectDef )
    {
      return effectDef.abilMultBoost != null;
    }

    private void OnFusionCounterChanged(int value)
    {
      UpdateBoostStats();
    }

    /// <summary>
    /// Removes the skill-event and fusion handlers attached to Hero.
    /// </summary>
    public override void Dispose()
    {
      if( Hero != null )
      {
        Hero.RareSkillChanged -= UpdateBoostStats;
        Hero.SkillSlotsChanged -= UpdateBoostStats;
      }
      // Hero.Data is checked separately before detaching the fusion handler.
      if( Hero != null && Hero.Data != null )
      {
        Hero.Data.fusionCounterChanged -= OnFusionCounterChanged;
      }
      base.Dispose();
    }

    public override bool IsMovable
    {
      get
      {
        return _mapItemLocation.IsHeroMovable( ItemId );
      }
    }

    public bool IsRemovable
    {
      get
      {
        return _mapItemLocation.IsHeroRemovable( ItemId );
      }
    }

    /// <summary>
    /// Requires Hero to be non-null.
    /// </summary>
    public HeroSkillDef HeroSkillDef => _dataCenter.Defs.heroSkills[Hero.Def.skillId];

    public void MoveToStorage()
    {
      _mapItemLocation.MoveHeroToStorage( ItemId, HeroId );
    }

    public override String GetObjectNameText()
    {
      if ( Hero != null )
      {
        return Hero.Def.name.Localize();
      }

      return base.GetObjectNameText();
    }

    public override String GetObjectLevelText()
    {
      if ( Hero != null )
      {
        // The level is stored zero-based and shown one-based. Example: level 4 shows as 5.
        return "lvl_formatted".Localize( Hero.Data.level + 1 );
      }      
      return base.GetObjectLevelText();
    }

    public override int? GetObjectFusionCount()
    {
      if ( Hero != null )
      {
        return Hero.Data.fusionCounter;
      }

      return base.GetObjectFusionCount();
    }

    public override List<String> GetObjectBonusTexts()
    {
      // Null when no hero was found, since UpdateBoostStats never ran. Otherwise it returns the
      // latest list, which is replaced on each update.
      return _bonusTexts;
    }

    public float GetDefendDamagePerk()
    {
      // Starts from zero and lets PerkSource add up the provider's hero-defend-damage perks.
      float bonus = 0f;
      var provider = GetPerkProvider();
      PerkSource.GetPerks( ref bonus, provider.getHeroDefendDamagePerk );
      return bonus;
    }

    public float GetDefendHealthPerk()
    {
      // Same accumulation as above, using the hero-defend-health perks.
      float bonus = 0f;
      var provider = GetPerkProvider();
      PerkSource.GetPerks( ref bonus, provider.getHeroDefendHealthPerk );
      return bonus;
    }
  }
}
