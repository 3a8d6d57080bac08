/*
 * Loads the game's balance tables from four Resources text assets into one static instance, and
 * answers lookups on them. LoadFile parses the Depth, Fish, Upgrade and Global tables in turn, and
 * each parser adds one to a shared counter. isReady compares that counter with four. Most static
 * accessors call LoadFile first, so callers need no setup. GetDepth reads _api directly, so
 * something must load the tables before it is called.
 */
using System;
using UnityEngine;

[Serializable]
public class Economy
{
  private const string configURL = "https://script.google.com/macros/s/YOUR_SCRIPT_ID/exec?sheet={0}&ip=127.0.0.1";
  public static bool LOCAL_ECONOMY = true;
  private static Economy _api;
  /// <summary>
  /// _loadedCount counts the table parsers that have finished, and _maxCount is how many tables
  /// LoadFile parses.
  /// </summary>
  private static int _loadedCount = 0;
  private const int _maxCount = 4;
  public UpgradeVO[] NetInfos;
  public UpgradeVO[] DepthInfos;
  public UpgradeVO[] OfflineInfos;
  public DepthVO[] depths;
  public FishVO[] fishes;
  public GlobalVO global;

  /// <summary>
  /// Returns the cached instance, or builds it on the first access.
  /// </summary>
  public static Economy Api => _api ?? LoadFile();

  public static bool isReady
  {
    get
    {
      if (_api == null)
        LoadFile();
      return _loadedCount >= _maxCount;
    }
  }

  private static Economy LoadFile()
  {
    if (_api != null)
      return _api;
    _api = new Economy();
    // Resets the counter so isReady reflects only this load.
    _loadedCount = 0;
    _api.DepthTSV(Resources.Load<TextAsset>("Depth").text, false);
    _api.FishTSV(Resources.Load<TextAsset>("Fish").text, false);
    _api.UpgradeTSV(Resources.Load<TextAsset>("Upgrade").text, false);
    _api.GlobalTSV(Resources.Load<TextAsset>("Global").text, false);
    return _api;
  }

  public static int GetFishMultiplier(FishCategory cat)
  {
    if (_api == null)
      LoadFile();
    GlobalVO global = Api.global;
    switch (cat)
    {
      case FishCategory.Golden:
        return global.GOLD_FISH_MULTIPLIER;
      case FishCategory.Special:
        return global.SPECIAL_FISH_MULTIPLIER;
      default:
        return 1;
    }
  }

  public static long GetFishValueAtDepth(int depthIndex, FishCategory cat)
  {
    if (_api == null)
      LoadFile();
    // Example: a depth normalValue of 50 with a golden multiplier of 3 makes a golden fish worth
    // 150. Normal fish and unknown categories use a multiplier of 1.
    return _api.depths[depthIndex].normalValue * GetFishMultiplier(cat);
  }

  public static FishVO GetFish(int fishType)
  {
    if (_api == null)
      LoadFile();
    // Linear search on the type column. Null slots left by blank lines are skipped, and the method
    // returns null if no fish matches.
    for (int index = 0; index < _api.fishes.Length; ++index)
    {
      if (_api.fishes[index] != null && _api.fishes[index].type == fishType)
        return _api.fishes[index];
    }
    return null;
  }

  public static DepthVO GetDepth(int depthID) => _api.depths[depthID];

  private void UpgradeTSV(string data, bool overwriteResources = false)
  {
    string[] strArray = data.Split('\n');
    int length = strArray.Length;
    this.NetInfos = new UpgradeVO[length - 1];
    this.DepthInfos = new UpgradeVO[length - 1];
    this.OfflineInfos = new UpgradeVO[length - 1];
    for (int index = 1; index < length; ++index)
    {
      // Commas are removed, so numbers written with thousand separators such as 1,000 parse as
      // longs.
      string str = strArray[index].Replace(",", string.Empty).Trim();
      if (!string.IsNullOrEmpty(str))
      {
        // Column 0 is not read. Columns 1-2, 3-4 and 5-6 hold the value and price for the net,
        // depth and offline upgrades.
        string[] array = str.Split('\t');
        try
        {
          this.NetInfos[index - 1] = new UpgradeVO()
          {
            value = array[1].Parse<long>(),
            price = array[2].Parse<long>()
          };
          this.DepthInfos[index - 1] = new UpgradeVO()
          {
            value = array[3].Parse<long>(),
            price = array[4].Parse<long>()
          };
          this.OfflineInfos[index - 1] = new UpgradeVO()
          {
            value = array[5].Parse<long>(),
            price = array[6].Parse<long>()
          };
        }
        catch (Exception ex)
        {
          // A malformed row is logged, and any of its three slots not yet filled stay null.
          // Loading carries on with the next row.
          Debug.LogWarning("Parse error: " + ex + "\n" + strArray[index]);
        }
      }
    }
    ++_loadedCount;
  }

  private void FishTSV(string data, bool overwriteResources = false)
  {
    string[] strArray = data.Split('\n');
    int length = strArray.Length;
    this.fishes = new FishVO[length - 1];
    for (int index = 1; index < length; ++index)
    {
      string str = strArray[index].Replace(",", string.Empty).Trim();
      if (!string.IsNullOrEmpty(str))
        this.fishes[index - 1] = new FishVO().ReadTSV(str);
    }
    ++_loadedCount;
  }

  private void DepthTSV(string data, bool overwriteResources = false)
  {
    string[] strArray = data.Split('\n');
    int length = strArray.Length;
    this.depths = new DepthVO[length - 1];
    for (int index = 1; index < length; ++index)
    {
      // Depth rows are only trimmed. Their commas are kept, unlike in the fish and upgrade tables.
      string str = strArray[index].Trim();
      if (!string.IsNullOrEmpty(str))
        this.depths[index - 1] = new DepthVO().ReadTSV(str);
    }
    ++_loadedCount;
  }

  private void GlobalTSV(string data, bool overwriteResources = false)
  {
    // The whole Global asset is read as one key/value table.
    this.global = new GlobalVO().ReadTSV(data);
    ++_loadedCount;
  }
}
