/*
 * Static helpers shared by the game: number and money formatting, the player's current upgrade
 * values, upgrade checks and purchases, TSV and string parsing, and JSON save files in the
 * persistent data folder. The upgrade helpers index Economy's upgrade arrays with the player's
 * stored index for each track, so the tables must have a row for every index the player can reach.
 * Parse<T> underlies the config readers: it logs a warning and returns a fallback value instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class SFUtils
{
  public const int SCREEN_WIDTH = 640;
  public const int SCREEN_HEIGHT = 1136;
  public const long THOUSAND = 1000;
  public const long MILLION = 1000000;
  public const long BILLION = 1000000000;
  public const long TRILLION = 1000000000000;
  public const long QUADRILLION = 1000000000000000;
  public const long PENTILLION = 1000000000000000000;
  /// <summary>
  /// While this is false, FormatMoney returns the plain formatted string.
  /// </summary>
  private static bool REDUCE_MONEY_TEXT = false;
  private const string MONEY_TEXT_TEMPLATE = "{0} <color={1}><size=30>{2}</size></color>";

  /// <summary>
  /// N0 adds group separators and no decimals, so 1234567 becomes "1,234,567" in an English
  /// culture.
  /// </summary>
  public static string FormatNumber(long value) => FormatMoney(value, "{0:N0}");

  public static long CurrentEpoch
  {
    // Whole seconds since the Unix epoch, in UTC, with the fraction dropped.
    get => (long) (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
  }

  /// <summary>
  /// The default template C0 formats the value as currency in the current culture, with no
  /// decimals. When reduction is on, a coloured suffix is chosen by size: K above a million, M
  /// above a billion, B above a trillion, T above a quadrillion and Q above 10^18. For example,
  /// 2,500,000 gets K.
  /// </summary>
  public static string FormatMoney(long value, string template = "{0:C0}")
  {
    string str = string.Format(template, value);
    if (!REDUCE_MONEY_TEXT)
      return str;
    if (value > PENTILLION)
    {
      value /= QUADRILLION;
      return string.Format(MONEY_TEXT_TEMPLATE, str, "#5555FF", "Q");
    }
    if (value > QUADRILLION)
    {
      value /= TRILLION;
      return string.Format(MONEY_TEXT_TEMPLATE, str, "#5555FF", "T");
    }
    if (value > TRILLION)
    {
      value /= BILLION;
      return string.Format(MONEY_TEXT_TEMPLATE, str, "#5555FF", "B");
    }
    if (value > BILLION)
    {
      value /= MILLION;
      return string.Format(MONEY_TEXT_TEMPLATE, str, "#5555FF", "M");
    }
    if (value <= MILLION)
      return str;
    value /= THOUSAND;
    return string.Format(MONEY_TEXT_TEMPLATE, str, "#5555FF", "K");
  }

  public static int PlayerMaxDepth
  {
    get
    {
      // Returns 0 until Economy has loaded all four tables. After that it returns the value in the
      // depth row at the player's current index, cast to int.
      return !Economy.isReady ? 0 : (int) Economy.Api.DepthInfos[Player.Api.DepthIndex].value;
    }
  }

  public static int PlayerHookSize
  {
    get
    {
      // Returns 0 until Economy is ready, otherwise the net row value at the player's net index.
      return !Economy.isReady ? 0 : (int) Economy.Api.NetInfos[Player.Api.NetIndex].value;
    }
  }

  public static int PlayerOfflineEarning
  {
    get
    {
      // Returns 0 until Economy is ready, otherwise the offline earning value at the player's
      // offline index.
      return !Economy.isReady ? 0 : (int) Economy.Api.OfflineInfos[Player.Api.OfflineIndex].value;
    }
  }

  public static bool CanUpgrade(UpgradeType type)
  {
    // The max check runs first, so a maxed track is never priced.
    if (IsUpgradeMax(type))
      return false;
    UpgradeVO upgradeVo = GetUpgradeVO(type);
    // The upgrade is affordable once money is at least the price.
    return upgradeVo != null && Player.Api.Money >= upgradeVo.price;
  }

  public static bool IsUpgradeMax(UpgradeType type)
  {
    // While the tables are still loading, no track counts as maxed.
    if (!Economy.isReady)
      return false;
    GlobalVO global = Economy.Api.global;
    Player api = Player.Api;
    switch (type)
    {
      case UpgradeType.DEPTH:
        // Example: with MAX_DEPTH 10, an index of 10 is maxed and an index of 9 can still upgrade.
        return api.DepthIndex >= global.MAX_DEPTH;
      case UpgradeType.NET:
        return api.NetIndex >= global.MAX_NET;
      case UpgradeType.OFFLINE:
        return api.OfflineIndex >= global.MAX_OFFLINE;
      default:
        Debug.LogWarning("Unsupported UpgradeType: " + type);
        return false;
    }
  }

  public static long GetUpgradePrice(UpgradeType type)
  {
    // The price in the row at the current index, which is the cost of moving up from that index.
    return GetUpgradeVO(type).price;
  }

  public static long GetUpgradeValue(UpgradeType type)
  {
    return GetUpgradeVO(type).value;
  }

  public static UpgradeVO GetUpgradeVO(UpgradeType type, bool next = false)
  {
    Economy economy = Economy.Api;
    Player player = Player.Api;
    // When next is true, the method reads the row one past the player's current index.
    int offset = next ? 1 : 0;
    switch (type)
    {
      case UpgradeType.NET:
        return economy.NetInfos[player.NetIndex + offset];
      case UpgradeType.DEPTH:
        return economy.DepthInfos[player.DepthIndex + offset];
      // Any type other than NET or DEPTH reads the offline table.
      default:
        return economy.OfflineInfos[player.OfflineIndex + offset];
    }
  }

  public static bool Upgrade(UpgradeType type)
  {
    Player api = Player.Api;
    UpgradeVO upgradeVo = GetUpgradeVO(type);
    // The price comes from the row at the current index, and the index then goes up by one.
    // Example: with money 500 and price 300, money becomes 200 and the index rises.
    if (api.Money < upgradeVo.price)
      return false;
    switch (type)
    {
      case UpgradeType.DEPTH:
        api.Money -= upgradeVo.price;
        ++api.DepthIndex;
        return true;
      case UpgradeType.NET:
        api.Money -= upgradeVo.price;
        ++api.NetIndex;
        return true;
      case UpgradeType.OFFLINE:
        api.Money -= upgradeVo.price;
        ++api.OfflineIndex;
        return true;
      default:
        Debug.LogWarning("Unsupported Upgrade Type: " + type);
        return false;
    }
  }

  /// <summary>
  /// Leaves target unchanged when the dictionary is null, the key is empty or the key is absent. A
  /// value that is present but cannot be parsed also keeps target, because target is passed to
  /// Parse as the fallback. Returns the final value.
  /// </summary>
  public static T TrySet<T>(this Dictionary<string, string> dict, string key, ref T target)
  {
    if (dict == null || string.IsNullOrEmpty(key))
      return target;
    string value;
    if (!dict.TryGetValue(key, out value))
      return target;
    target = Parse<T>(value, target);
    return target;
  }

  /// <summary>
  /// Skips the first line as a header. Each later non-blank line needs at least two tab-separated
  /// columns: column 0 is the key, column 1 is the value, and any further columns are ignored. For
  /// a duplicated key the first line wins, and later ones are logged with their zero-based line
  /// index.
  /// </summary>
  public static Dictionary<string, string> TSV_2_Dictionary(string data)
  {
    Dictionary<string, string> dictionary = new Dictionary<string, string>();
    if (string.IsNullOrEmpty(data))
      return dictionary;
    string[] lines = data.Split('\n');
    int length = lines.Length;
    for (int index = 1; index < length; ++index)
    {
      string line = lines[index].Trim();
      if (!string.IsNullOrEmpty(line))
      {
        string[] columns = line.Split('\t');
        if (columns.Length < 2)
          Debug.LogWarning("Invalid line value - must contains data in 2 column:\n" + line);
        else if (string.IsNullOrEmpty(columns[0]))
          Debug.LogWarning("Invalid key found at line " + index);
        else if (dictionary.ContainsKey(columns[0]))
          Debug.LogWarning("Duplicated key found at line " + index + " : " + columns[0]);
        else
          dictionary.Add(columns[0], columns[1]);
      }
    }
    return dictionary;
  }

  /// <summary>
  /// Skips the header in the same way, then passes each line's tab-separated columns to converter.
  /// Null results are dropped, so the array can be shorter than the number of lines.
  /// </summary>
  public static T[] TSV_2_List<T>(string data, Func<string[], T> converter) where T : class
  {
    List<T> objList = new List<T>();
    if (string.IsNullOrEmpty(data))
      return objList.ToArray();
    string[] lines = data.Split('\n');
    for (int index = 1; index < lines.Length; ++index)
    {
      string line = lines[index].Trim();
      if (!string.IsNullOrEmpty(line))
      {
        T obj = converter(line.Split('\t'));
        if (obj != null)
          objList.Add(obj);
      }
    }
    return objList.ToArray();
  }

  /// <summary>
  /// The fallback is default(T): 0 for the numeric types and null for string.
  /// </summary>
  public static T Parse<T>(this string value) => value.Parse<T>(default (T));

  /// <summary>
  /// Numeric types are read with their TryParse in the current culture, and a failure logs a
  /// warning and returns defaultValue. Null or empty input is also logged and returns defaultValue.
  /// </summary>
  public static T Parse<T>(this string value, T defaultValue)
  {
    Type type = typeof (T);
    if (string.IsNullOrEmpty(value))
    {
      Debug.LogWarning("Parse fail! - value should not be null or empty! - type: " + type);
      return defaultValue;
    }
    // A string is returned as it is.
    if (type == typeof (string))
      return (T) (object) value;
    if (type == typeof (int))
    {
      int result;
      if (int.TryParse(value, out result))
        return (T) (object) result;
      Debug.LogWarning("Parse fail! - invalid value " + value + " of type " + type);
      return defaultValue;
    }
    if (type == typeof (uint))
    {
      uint result;
      if (uint.TryParse(value, out result))
        return (T) (object) result;
      Debug.LogWarning("Parse fail! - invalid value " + value + " of type " + type);
      return defaultValue;
    }
    if (type == typeof (long))
    {
      long result;
      if (long.TryParse(value, out result))
        return (T) (object) result;
      Debug.LogWarning("Parse fail! - invalid value " + value + " of type " + type);
      return defaultValue;
    }
    if (type == typeof (ulong))
    {
      ulong result;
      if (ulong.TryParse(value, out result))
        return (T) (object) result;
      Debug.LogWarning("Parse fail! - invalid value " + value + " of type " + type);
      return defaultValue;
    }
    if (type == typeof (float))
    {
      float result;
      if (float.TryParse(value, out result))
        return (T) (object) result;
      Debug.LogWarning("Parse fail! - invalid value " + value + " of type " + type);
      return defaultValue;
    }
    if (type == typeof (double))
    {
      double result;
      if (double.TryParse(value, out result))
        return (T) (object) result;
      Debug.LogWarning("Parse fail! - invalid value " + value + " of type " + type);
      return defaultValue;
    }
    // A type with no branch here returns defaultValue without a warning.
    if (!(type == typeof (Decimal)))
      return defaultValue;
    Decimal decimalResult;
    if (Decimal.TryParse(value, out decimalResult))
      return (T) (object) decimalResult;
    Debug.LogWarning("Parse fail! - invalid value " + value + " of type " + type);
    return defaultValue;
  }

  public static string GetPersistentFilePath(string fileName, bool createFolder = true)
  {
    // Creates the persistent data folder if it does not exist yet, then joins the folder and file
    // name with '/'.
    string persistentDataPath = Application.persistentDataPath;
    if (createFolder && !Directory.Exists(persistentDataPath))
      Directory.CreateDirectory(persistentDataPath);
    return string.Format("{0}/{1}", persistentDataPath, fileName);
  }

  /// <summary>
  /// InlineEncrypt and InlineDecrypt return their input, so saved files hold plain UTF-8 JSON.
  /// WriteToFile and ReadFromFile call them as a pair.
  /// </summary>
  public static byte[] InlineEncrypt(byte[] source) => source;

  public static byte[] InlineDecrypt(byte[] data) => data;

  public static bool WriteToFile<T>(T data, string fileName) where T : class, new()
  {
    string persistentFilePath = GetPersistentFilePath(fileName);
    // JsonUtility serialises the object's serialisable fields.
    byte[] bytes = Encoding.UTF8.GetBytes(JsonUtility.ToJson(data));
    try
    {
      // If the write throws, the error is logged and the method returns false.
      File.WriteAllBytes(persistentFilePath, InlineEncrypt(bytes));
    }
    catch (Exception ex)
    {
      Debug.LogWarning("File existed but can not read: " + persistentFilePath + "\n" + ex);
      return false;
    }
    return true;
  }

  public static T ReadFromFile<T>(string fileName) where T : class, new()
  {
    string persistentFilePath = GetPersistentFilePath(fileName);
    // A missing file returns null, and so does each failing step below, each with its own warning.
    if (!File.Exists(persistentFilePath))
      return default (T);
    byte[] bytes = null;
    try
    {
      bytes = File.ReadAllBytes(persistentFilePath);
    }
    catch (Exception ex)
    {
      Debug.LogWarning("File existed but can not read: " + persistentFilePath + "\n" + ex);
      return default (T);
    }
    string json = null;
    try
    {
      json = Encoding.UTF8.GetString(InlineDecrypt(bytes));
    }
    catch (Exception ex)
    {
      Debug.LogWarning("File content error - invalid UTF8-Encoding: " + persistentFilePath + "\n" + ex);
      return default (T);
    }
    try
    {
      return JsonUtility.FromJson<T>(json);
    }
    catch (Exception ex)
    {
      Debug.LogWarning("JSON Parse error: " + persistentFilePath + "\n" + ex);
      return default (T);
    }
  }
}
