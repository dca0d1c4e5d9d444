/*
 * Holds localization keys for rentable-hero texts, plus helpers that turn a remaining time into a
 * localized string. Each time helper rounds the double to a long with Convert.ToInt64, formats it
 * with Converter, and fills it into the unlock-time key.
 */
using Elravan.Locale;
using Rambo.Utils;
using System;

namespace Rambo.Gui.Controllers
{
  public static class RentableHeroesLocales
  {
    public const string RemainingUnlockTime = "rentable_hero_will_be_unlocked_in";
    public const string Available = "rentable_hero_available";
    public const string InstantAvailability = "rentable_hero_instant_availability";
    /// <summary>
    /// Private, so it is reached only through LocalizeRequirement.
    /// </summary>
    private const string Requirement = "rentable_hero_requirement";

    public static LocalizedString LocalizeRemainingUnlockTime(double remainingTime)
    {
      // Convert.ToInt64 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4. NaN or values
      // outside the long range throw OverflowException.
      long remainingLong = Convert.ToInt64(remainingTime);
      string remainingTimeString = Converter.MsToFormatedString(remainingLong, false, false, false);
      return RemainingUnlockTime.Localize(remainingTimeString);
    }

    /// <summary>
    /// Same path as LocalizeRemainingUnlockTime, but it uses the rounded formatter.
    /// </summary>
    public static LocalizedString LocalizeRemainingUnlockTimeRounded(double remainingTime)
    {
      long remainingLong = Convert.ToInt64(remainingTime);
      string remainingTimeString = Converter.MsToFormattedStringRounded(remainingLong);
      return RemainingUnlockTime.Localize(remainingTimeString);
    }

    public static LocalizedString LocalizeRequirement(string requirement)
    {
      return Requirement.Localize(requirement);
    }
  }
}
