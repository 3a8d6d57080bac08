using System;

/// <summary>
/// The player's saved progress.
/// </summary>
[Serializable]
public class PlayerVO
{
  public long money;
  public int netIndex;
  public int depthIndex;
  public int offlineIndex;
}
