/*
 * Drives the skill-consumable tooltip for one skill slot of a hero. Init subscribes to the hero's
 * skill slot changes and caches the slot's upgrade def, and every change refreshes that def and
 * re-raises all properties. A null def is treated as the maximum level. Layout, description, title
 * and count all branch first on the def, then on whether its upgrade restriction is met. Spending
 * issues an upgrade command whose callback re-raises only ConsumableCount, while the def is
 * refreshed through the slot-change event.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.Gui.Data;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Tooltips
{
  public class SpendSkillConsumablesTooltipViewModel : SpendConsumablesTooltipViewModel
  {
    private const string maxLevelReachedKey = "max_skill_level_reached";
    private const string collectConsumablesKey = "collect_consumables_to_upgrade_skill";
    private const string noConsumablesKey = "no_consumable_to_upgrade_skill";
    private const string higherRankNeededKey = "spend_skill_tooltip_too_low_fuse";
    private const string higherLevelNededKey = "spend_skill_tooltip_too_low_level";
    private const string earnConsumableKey = "earn_consumables_for_skill";

    private const string minSkillLevelToUpgrade = "min_skill_level_to_upgrade";

    private Hero _hero;
    private int _slotIndex;
    private HeroSkillUpgradeLevelDef _upgradeDef;

    public SpendSkillConsumablesTooltipViewModel(IViewModelFactory factory)
      : base(factory)
    {
    }

    /// <summary>
    /// Removing the handler before adding it keeps repeated Init calls from subscribing twice. The
    /// direct call with null fills the def and raises the properties straight away.
    /// </summary>
    public void Init(Hero hero, int slotIndex)
    {
      _hero = hero;
      _slotIndex = slotIndex;
      _hero.skillSlotsChanged -= SkillSlotsChanged;
      _hero.skillSlotsChanged += SkillSlotsChanged;
      SkillSlotsChanged(null);
    }

    private void SkillSlotsChanged(SlotSkillItem[] slots)
    {
      UpdateUpgradeDef();
      AllPropertiesChanged();
    }

    private void UpdateUpgradeDef()
    {
      _upgradeDef = Logic.Queries.GetSkillUpgradeDef(_hero.heroId, _slotIndex);
    }

    /// <summary>
    /// With a def whose restriction is met, text appears only when no consumables are left. A
    /// failed restriction gives empty text here, and its reason is shown by TitleText instead. No
    /// def gives the max-level text.
    /// </summary>
    public override string Description
    {
      get
      {
        if (_upgradeDef != null)
        {
          if (Logic.Queries.CheckHeroSkillUpgradeRestriction(_hero.heroId, _slotIndex))
          {
            if (ConsumableCount <= 0)
            {
              return earnConsumableKey.Localize();
            }
            else
            {
              return string.Empty;
            }
          }
          else
          {
            return string.Empty;
          }
        }
        else
        {
          return maxLevelReachedKey.Localize();
        }
      }
    }

    /// <summary>
    /// -1 marks that no upgrade def exists, which keeps it apart from owning zero consumables.
    /// </summary>
    public override int ConsumableCount
    {
      get
      {
        return _upgradeDef != null
          ? Logic.Queries.GetConsumableCount(_upgradeDef.consumableId)
          : -1;
      }
    }

    public override string Sprite
    {
      // Null when there is no def; otherwise the large icon of the def's consumable.
      get { return _upgradeDef != null ? Logic.Defs.heroBoostConsumables[_upgradeDef.consumableId].largeIcon : null; }
    }

    public void SpendUpgradeSkillConsumable()
    {
      // The callback is ConsumableCountChanged, which checks for disposal because the command may
      // finish after the tooltip is gone.
      Logic.Commands.UpgradeHeroTalentSlot(_hero.heroId, _slotIndex, 1, ConsumableCountChanged);
    }

    /// <summary>
    /// Worked cases. Restriction met with 3 consumables gives Consumable and SpendButton;
    /// restriction met with 0 gives Consumable and Description; restriction failed gives
    /// GoToButton. With no def, a slot at level 2 against a minimum of 5 gives GoToButton, and a
    /// slot at level 5 gives Description.
    /// </summary>
    public override TooltipLayoutState State
    {
      get
      {
        var state = TooltipLayoutState.Empty;

        if (_upgradeDef != null)
        {
          if (Logic.Queries.CheckHeroSkillUpgradeRestriction(_hero.heroId, _slotIndex))
          {
            state |= TooltipLayoutState.ShowConsumable;

            if (ConsumableCount > 0)
            {
              state |= TooltipLayoutState.ShowSpendButton;
            }
            else
            {
              state |= TooltipLayoutState.ShowDescription;
            }
          }
          else
          {
            state |= TooltipLayoutState.ShowGoToButton;
          }
        }
        else
        {
          // skillSlots is indexed by _slotIndex, so the index must be valid for this hero.
          if (_hero.skillSlots[_slotIndex].level < Logic.Defs.commonVariables.minUpgradeSkillLevel)
          {
            state |= TooltipLayoutState.ShowGoToButton;
          }
          else
          {
            state |= TooltipLayoutState.ShowDescription;
          }
        }

        return state;
      }
    }

    public override bool CanSpendConsumables
    {
      // The _hero null check lets this be read safely before Init, returning false.
      get { return _hero != null && ConsumableCount > 0 && Logic.Queries.CheckHeroSkillUpgradeRestriction(_hero.heroId, _slotIndex); }
    }

    public bool GoToFuse
    {
      get { return _hero.skillSlots[_slotIndex].level >= Logic.Defs.commonVariables.minUpgradeSkillLevel; }
    }

    /// <summary>
    /// When the restriction is met, the title uses the consumable's own "&lt;id&gt;_number" key.
    /// When it is not met, the title uses the rank message if a rank restriction exists, and
    /// otherwise the level message, so the level restriction must then be non-null. Shown values
    /// are the restriction value plus one: rank 2 is shown as 3.
    /// </summary>
    public override string TitleText
    {
      get
      {
        if (_upgradeDef != null)
        {
          if (Logic.Queries.CheckHeroSkillUpgradeRestriction(_hero.heroId, _slotIndex))
          {
            return (_upgradeDef.consumableId + "_number").Localize();
          }
          else if (_upgradeDef.restriction.HeroRankGreaterThanRestriction != null)
          {
            return higherRankNeededKey.Localize((_upgradeDef.restriction.HeroRankGreaterThanRestriction.rank + 1) + string.Empty, string.Empty);
          }
          else
          {
            return higherLevelNededKey.Localize((_upgradeDef.restriction.HeroLevelGreaterThanRestriction.level + 1) + string.Empty, string.Empty);
          }
        }
        else
        {
          if (_hero.skillSlots[_slotIndex].level < Logic.Defs.commonVariables.minUpgradeSkillLevel)
          {
            // Below the minimum upgrade level there is no def, so the def for the minimum level is
            // fetched to name its requirement. The minimum level plus one goes into the second
            // argument; for example, a minimum of 4 is shown as 5.
            var minLevelUpgradeDef = Logic.Queries.GetSkillUpgradeDefForSpecifiedLevel(_hero.heroId, _slotIndex,
              Logic.Defs.commonVariables.minUpgradeSkillLevel);
            
            if (minLevelUpgradeDef != null)
            {
              var skillLevelValue = minSkillLevelToUpgrade.Localize((Logic.Defs.commonVariables.minUpgradeSkillLevel + 1) + string.Empty);

              if (minLevelUpgradeDef.restriction.HeroRankGreaterThanRestriction != null)
              {
                return higherRankNeededKey.Localize((minLevelUpgradeDef.restriction.HeroRankGreaterThanRestriction.rank + 1) + string.Empty, skillLevelValue);
              }
              else
              {
                return higherLevelNededKey.Localize((minLevelUpgradeDef.restriction.HeroLevelGreaterThanRestriction.level + 1) + string.Empty, skillLevelValue);
              }
            }

            return string.Empty;
          }
          else
          {
            return string.Empty;
          }
        }
      }
    }

    public override ButtonCallbackEntry GoToButtonCallbackEntry
    {
      get { return null; }
    }

    /// <summary>
    /// Unsubscribing stops the hero's event from calling this view model after disposal and from
    /// keeping a reference to it.
    /// </summary>
    protected override void OnDispose()
    {
      if (_hero != null)
      {
        _hero.skillSlotsChanged -= SkillSlotsChanged;
      }

      base.OnDispose();
    }

    private void ConsumableCountChanged()
    {
      // Skips the notification when the command finishes after disposal.
      if (!IsDisposed)
      {
        PropertyChanged(()=> ConsumableCount);
      }
    }
  }
}
