/*
 * Supplies the expertise-card tooltip for one hero: its layout flags, description, card count and
 * spend action. State, Description and CanSpendConsumables all start from
 * MaxExpertiseLevelReached, which compares the hero's expertise level with the cap in the def for
 * its current fuse. Init must run before any of these are read, because they all use _hero.
 * Spending sends a command; its callback completes the statistics event and re-raises all
 * properties so the view refreshes.
 */
using Elravan.Locale;
using Rambo.Gui.Tooltips;
using Rambo.Gui.Data;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
  public class SpendExpertiseCardTooltipViewModel : SpendConsumablesTooltipViewModel
  {
    private Hero _hero;

    public SpendExpertiseCardTooltipViewModel(IViewModelFactory factory)
      : base(factory)
    {
    }

    /// <summary>
    /// Only the first hero is kept and later calls are ignored, so one instance cannot be pointed
    /// at a different hero.
    /// </summary>
    public void Init(Hero hero)
    {
      if (_hero != null)
      {
        return;
      }

      _hero = hero;
    }

    /// <summary>
    /// The last index of heroExpertiseLevels marks the absolute maximum. With 5 levels (last index
    /// 4): a fuse cap of 2 reached gives Description, Consumable and GoTo; a cap of 4 reached gives
    /// Description only; a cap not reached with 0 cards gives Description, Consumable and
    /// SpendButton.
    /// </summary>
    public override TooltipLayoutState State
    {
      get
      {
        var result = TooltipLayoutState.Empty;

        var cardCount = ConsumableCount;
        var maxReached = MaxExpertiseLevelReached(out var maxExpertise);

        result |= maxReached || cardCount == 0 ? TooltipLayoutState.ShowDescription : TooltipLayoutState.Empty;

        if (!maxReached || maxExpertise != Logic.Defs.heroExpertiseLevels.Length - 1)
        {
          result |= TooltipLayoutState.ShowConsumable;

          if (!maxReached)
          {
            result |= TooltipLayoutState.ShowSpendButton;
          }
        }

        if (maxReached && maxExpertise != Logic.Defs.heroExpertiseLevels.Length - 1)
        {
          result |= TooltipLayoutState.ShowGoToButton;
        }

        return result;
      }
    }

    /// <summary>
    /// A hero with no level yet counts as -1, and the expected level is current + 1 clamped to the
    /// cap. The result is true only when current is already at or above the cap: cap 3 and current
    /// 3 give min(4, 3) = 3, which is true; current 2 gives 3, which is false. fusionCounter
    /// indexes heroFuses directly.
    /// </summary>
    private bool MaxExpertiseLevelReached(out int maxExpertiseLevel)
    {
      HeroFuseLevelDef fuseDef = Logic.Defs.heroFuses[_hero.fusionCounter];
      maxExpertiseLevel = fuseDef.maxExpertiseLevel;
      var currentExpertiseLevel = _hero.expertiseLevel.HasValue ? _hero.expertiseLevel.Value : -1;
      int expectedExpertiseLevel = Mathf.Min(currentExpertiseLevel + 1, maxExpertiseLevel);
      return currentExpertiseLevel >= expectedExpertiseLevel;
    }

    public void SpendExpertiseCard()
    {
      HeroUpgradeEvent heroUpgradeEvent;

      // The event is filled before the command, with the subtype set to the level being reached
      // (current + 1, so no level gives "0"). The event stays null when TryCreateEvent fails, and
      // then nothing is sent.
      if (StatisticSystem.TryCreateEvent(out heroUpgradeEvent))
      {
        heroUpgradeEvent.ReasonType = "Expertise";
        heroUpgradeEvent.ReasonSubType = (_hero.expertiseLevel.GetValueOrDefault(-1) + 1).ToString();
        heroUpgradeEvent.SetData(_hero);
      }

      Logic.Commands.SpendExpertiseCards(_hero.heroId, 1, () =>
      {
        // The callback runs when the command finishes and does nothing if the hero reference is
        // null by then.
        if (_hero == null)
        {
          return;
        }

        if (heroUpgradeEvent != null)
        {
          heroUpgradeEvent.ExpertiseLevel = _hero.expertiseLevel.GetValueOrDefault(-1) + 1;
          StatisticSystem.SendEvent(heroUpgradeEvent, null);
        }

        AllPropertiesChanged();
      });
    }

    public override string Description
    {
      get
      {
        int maxExpertiseLevel;
        bool maxReached = MaxExpertiseLevelReached(out maxExpertiseLevel);

        if (maxReached)
        {
          if (maxExpertiseLevel == Logic.Defs.heroExpertiseLevels.Length - 1)
          {
            return "max_expertise_level_reached".Localize();
          }
          else
          {
            return "upgrade_hero_for_new_expertise_level".Localize();
          }
        }
        else if (ConsumableCount <= 0)
        {
          return "no_expertise_cards".Localize();
        }
        else
        {
          return string.Empty;
        }
      }
    }

    public override int ConsumableCount
    {
      // The card count is derived from the player's free expertise points, and null points are
      // treated as 0.
      get { return Logic.Queries.GetExpertiseCards(Logic.Data.self.freeExpertisePoints ?? 0); }
    }

    public override string Sprite
    {
      get { return "expertisecard_icon_large"; }
    }

    public override ButtonCallbackEntry GoToButtonCallbackEntry
    {
      get { return null; }
    }

    public override bool CanSpendConsumables
    {
      get
      {
        int maxExpertiseLevel;
        // True only when at least one card is held and the hero is still below the cap of its
        // fuse.
        return (ConsumableCount > 0) && !MaxExpertiseLevelReached(out maxExpertiseLevel);
      }
    }

    public override string TitleText
    {
      get { return "expertise_cards_number".Localize(); }
    }
  }
}
