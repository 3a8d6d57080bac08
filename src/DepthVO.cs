/*
 * One depth row parsed from a tab-separated line: an id and a count for normal, golden and special
 * fish, and the base value of a normal fish.
 */
using System;
using UnityEngine;

[Serializable]
public class DepthVO
{
  public int normalId;
  public int normalCount;
  public int goldenId;
  public int goldenCount;
  public int specialId;
  public int specialCount;
  public long normalValue;

  public DepthVO ReadTSV(string data)
  {
    if (string.IsNullOrEmpty(data))
      return this;
    string[] strArray = data.Split('\t');
    // Columns 0 and 1 are not read. A line with fewer than nine columns is logged, and its fields
    // keep their current values.
    if (strArray.Length < 9)
    {
      Debug.LogWarning("Invalid line data: " + data);
      return this;
    }
    this.normalId = strArray[2].Parse<int>();
    this.normalCount = strArray[3].Parse<int>();
    this.goldenId = strArray[4].Parse<int>();
    this.goldenCount = strArray[5].Parse<int>();
    this.specialId = strArray[6].Parse<int>();
    this.specialCount = strArray[7].Parse<int>();
    this.normalValue = strArray[8].Parse<long>();
    return this;
  }
}
