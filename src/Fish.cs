using UnityEngine;

/// <summary>
/// A pooled fish swimming on a sea board.
/// </summary>
public class Fish : FishPrefab
{
  public bool isDead;
  public int depth;

  /// <summary>
  /// Places the fish on the board at a random x across the screen and a random height between hMin
  /// and hMax below the board's top, so deeper depths sit lower.
  /// </summary>
  public void Reset(int fishType, int depth, Transform parent, int hMin, int hMax)
  {
    this.FishType = fishType;
    this.depth = depth;
    this.isDead = false;
    this.transform.SetParent(parent, false);
    this.transform.localPosition = new Vector3(Random.Range(0, SFUtils.SCREEN_WIDTH), -Random.Range(hMin, hMax), 0f);
  }
}
