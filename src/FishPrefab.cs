/*
 * Shows a fish sprite on a UI Image. The sprite is looked up in AssetDB from the fish type and
 * category, and setting FishType redraws only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishPrefab : MonoBehaviour
{
  [Range(1, 41)]
  public int _fishType;
  public FishCategory _fishCateogry;
  public Image fishImage;

  public virtual int FishType
  {
    get => this._fishType;
    set
    {
      if (this._fishType == value)
        return;
      this._fishType = value;
      this.Refresh();
    }
  }

  public virtual void Refresh()
  {
    if (this.fishImage == null)
      return;
    this.fishImage.sprite = AssetDB.Api.GetFishSprite(this._fishType, this._fishCateogry);
    // Resizes the Image to the sprite's pixel size.
    this.fishImage.SetNativeSize();
  }
}
