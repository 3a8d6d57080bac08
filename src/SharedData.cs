/*
 * Static state kept between uses: the result of the latest fishing run and offline-time tracking.
 * FishingData collects caught fish types and adds up their value through Economy. OfflineData
 * keeps the last action time in PlayerPrefs and turns the minutes since then into offline
 * earnings.
 */
using System.Collections.Generic;
using UnityEngine;

public class SharedData
{
  public static FishingData lastResult = new FishingData();
  public static OfflineData offline = new OfflineData();
}

public class OfflineData
{
  public long lastActionTS;

  public void SaveTS()
  {
    this.lastActionTS = SFUtils.CurrentEpoch;
    // The timestamp is stored as an int, because PlayerPrefs holds int values.
    PlayerPrefs.SetInt("offline.data", (int) this.lastActionTS);
  }

  public int MinutesOffline
  {
    get
    {
      // The saved timestamp is loaded on first use. If none is saved, the current time is used,
      // which gives 0 minutes.
      if (this.lastActionTS == 0L)
        this.lastActionTS = PlayerPrefs.GetInt("offline.data", (int) SFUtils.CurrentEpoch);
      long num = SFUtils.CurrentEpoch - this.lastActionTS;
      // Less than a minute counts as 0, and the total is capped at 360 minutes. Example: 7,500
      // seconds gives 125 minutes.
      return num < 60L ? 0 : Mathf.Min(360, (int) (num / 60L));
    }
  }

  /// <summary>
  /// The player's offline earning rate per minute times the minutes offline.
  /// </summary>
  public long MoneyEarned => (long) SFUtils.PlayerOfflineEarning * (long) this.MinutesOffline;
}

public class FishingData
{
  public List<int> catchedList = new List<int>();
  private long totalValue;

  public static long TotalValue => SharedData.lastResult.totalValue;

  public static long AddCatched(int fishType, int depthIndex, FishCategory cat)
  {
    SharedData.lastResult.catchedList.Add(fishType);
    // Each fish is valued at the given depth and category, and that value is added to the running
    // total and returned.
    long fishValueAtDepth = Economy.GetFishValueAtDepth(depthIndex, cat);
    SharedData.lastResult.totalValue += fishValueAtDepth;
    return fishValueAtDepth;
  }

  public static void Reset()
  {
    SharedData.lastResult.totalValue = 0L;
    SharedData.lastResult.catchedList.Clear();
  }
}
