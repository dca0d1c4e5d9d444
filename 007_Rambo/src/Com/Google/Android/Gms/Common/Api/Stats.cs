/*
 * Declares C# shapes for Google Play Games result types. A Result reports a Status and a
 * ResultCallback receives one.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api {
  public interface Result {
    // Methods


    Status getStatus();
  }


  public interface ResultCallback<R> where R : Result {
    // Methods


    void onResult(R arg_Result_1);
  }
}

namespace Com.Google.Android.Gms.Games.Stats {

  /// <summary>
  /// A stats-loading result that also exposes the loaded player stats.
  /// </summary>
  public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
    // Methods


    PlayerStats getPlayerStats();
  }

  // Interfaces

  public interface Stats {
    // Methods


    Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
  }
}
