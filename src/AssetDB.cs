/*
 * A ScriptableObject that holds the fish sprites for each category, depth colours and a card
 * prefab. Api loads it from Resources on first use and caches it, and GetFishSprite picks the
 * sprite array by category.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AssetDB", menuName = "AssetDB", order = 0)]
public class AssetDB : ScriptableObject
{
  public Sprite[] normalFishes;
  public Sprite[] goldenFishes;
  public Sprite[] specialFishes;
  public Color[] depthColors;
  public GameObject prefab_FishCard;
  public static AssetDB _api;

  public static AssetDB Api
  {
    get => _api ?? (_api = Resources.Load<AssetDB>("AssetDB"));
  }

  internal Sprite GetFishSprite(Sprite[] arr, int fishId, FishCategory cat)
  {
    // Fish ids start at 1 and wrap around the array. With 10 sprites, id 1 and id 11 both give
    // index 0.
    return arr[(fishId - 1) % arr.Length];
  }

  public Sprite GetFishSprite(int fishId, FishCategory category)
  {
    switch (category)
    {
      case FishCategory.Normal:
        return this.GetFishSprite(this.normalFishes, fishId, category);
      case FishCategory.Golden:
        return this.GetFishSprite(this.goldenFishes, fishId, category);
      case FishCategory.Special:
        return this.GetFishSprite(this.specialFishes, fishId, category);
      default:
        return null;
    }
  }
}
