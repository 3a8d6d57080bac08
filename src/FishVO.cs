/*
 * One fish row parsed from a tab-separated line: type id, group, name, scale and a minimum and
 * maximum speed.
 */
using System;
using UnityEngine;

[Serializable]
public class FishVO
{
  public int type;
  public int group;
  public string name;
  public float scale;
  public float minSpeed;
  public float maxSpeed;

  public FishVO ReadTSV(string data)
  {
    if (string.IsNullOrEmpty(data))
      return this;
    string[] strArray = data.Split('\t');
    // A line with fewer than six columns is logged and keeps its default fields. Numbers that fail
    // to parse become 0 through Parse.
    if (strArray.Length < 6)
    {
      Debug.LogWarning("Invalid line data: " + data);
      return this;
    }
    this.type = strArray[0].Parse<int>();
    this.group = strArray[1].Parse<int>();
    this.name = strArray[2];
    this.scale = strArray[3].Parse<float>();
    this.minSpeed = strArray[4].Parse<float>();
    this.maxSpeed = strArray[5].Parse<float>();
    return this;
  }
}
