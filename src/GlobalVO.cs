/*
 * Global tuning values read from a two-column key/value table. ReadTSV builds a dictionary and
 * copies each known key into its field as an int or a float. If a key is missing, or its value
 * cannot be parsed, the field keeps its current value.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GlobalVO
{
  /// <summary>
  /// These multiply a depth's normal fish value to give the value of golden and special fish.
  /// </summary>
  public int GOLD_FISH_MULTIPLIER;
  public int SPECIAL_FISH_MULTIPLIER;
  /// <summary>
  /// The highest index for each upgrade track. IsUpgradeMax treats a player index equal to or above
  /// the value as maxed.
  /// </summary>
  public int MAX_DEPTH;
  public int MAX_NET;
  public int MAX_OFFLINE;
  public float FLIP_FISH_RATE;
  public float TWINES_SHORT;
  public float TWINES_LONG;
  public float COUNT_FISH_DELAY;
  public float SLOW_SPEED;
  public float SENSITIVE;
  public float DROP_TIME;
  public float PULL_TIME;
  public int DEPTH_INDEX_PER_SCREEN;

  public GlobalVO ReadTSV(string data)
  {
    // TSV_2_Dictionary skips the first line as a header.
    Dictionary<string, string> dictionary = SFUtils.TSV_2_Dictionary(data);
    dictionary.TrySet<int>("GOLD_FISH_MULTIPLIER", ref this.GOLD_FISH_MULTIPLIER);
    dictionary.TrySet<int>("SPECIAL_FISH_MULTIPLIER", ref this.SPECIAL_FISH_MULTIPLIER);
    dictionary.TrySet<int>("MAX_DEPTH", ref this.MAX_DEPTH);
    dictionary.TrySet<int>("MAX_NET", ref this.MAX_NET);
    dictionary.TrySet<int>("MAX_OFFLINE", ref this.MAX_OFFLINE);
    dictionary.TrySet<float>("FLIP_FISH_RATE", ref this.FLIP_FISH_RATE);
    dictionary.TrySet<float>("TWINES_SHORT", ref this.TWINES_SHORT);
    dictionary.TrySet<float>("TWINES_LONG", ref this.TWINES_LONG);
    dictionary.TrySet<float>("COUNT_FISH_DELAY", ref this.COUNT_FISH_DELAY);
    dictionary.TrySet<float>("SLOW_SPEED", ref this.SLOW_SPEED);
    dictionary.TrySet<float>("SENSITIVE", ref this.SENSITIVE);
    dictionary.TrySet<float>("DROP_TIME", ref this.DROP_TIME);
    dictionary.TrySet<float>("PULL_TIME", ref this.PULL_TIME);
    dictionary.TrySet<int>("DEPTH_INDEX_PER_SCREEN", ref this.DEPTH_INDEX_PER_SCREEN);
    return this;
  }
}
