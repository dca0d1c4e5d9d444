using System.Collections.Generic;
using evtedor.modules;

namespace Rambo.Models
{
  /// <summary>
  /// An event is treated as active from its active stages through rewarding, so results and opponents
  /// stay available after it ends.
  /// </summary>
  public static class EventPeriodExtensions
  {
    private static readonly HashSet<EventPeriod> ActivePeriods = new HashSet<EventPeriod>
    {
      EventPeriod.Active,
      EventPeriod.Calculating,
      EventPeriod.Rewarding,
    };
      
    public static bool IsActive(this EventPeriod period)
    {
      return ActivePeriods.Contains(period);
    }
  }
}
