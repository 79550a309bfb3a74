using UnityEngine;
#pragma warning disable 1591

namespace Com.Google.Android.Gms.Games.Stats {
  /// <summary>
  /// Binding for the Java stats API; the bool argument is passed to loadPlayerStats.
  /// </summary>
  public interface Stats {
    Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
  }// interface Stats

  /// <summary>Holds the result of a request to load information on user stats.</summary>
  public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
    /// <returns>the PlayerStats object if it has previously been loaded, null otherwise.</returns>
    PlayerStats getPlayerStats();
  }// interface Stats_LoadPlayerStatsResult
}// namespace Com.Google.Android.Gms.Games.Stats
#pragma warning restore 1591
