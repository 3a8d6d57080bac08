/*
 * Adds a DOTween extension that animates only the height of a RectTransform, plus two small holder
 * classes for a float and a pair of floats.
 */
using DG.Tweening;
using UnityEngine;

public static class DOTweenV2
{
  public static Tweener DOSizeDeltaY(
    this RectTransform target,
    float y,
    float duration)
  {
    return DOTween.To(() => target.sizeDelta.y, v =>
    {
      // The current width is read on every step, so only the height changes.
      Vector2 sizeDelta = target.sizeDelta;
      target.sizeDelta = new Vector2(sizeDelta.x, v);
    }, y, duration);
  }

  public class OFloat
  {
    public float value;
  }

  public class OVector2
  {
    public float x;
    public float y;
  }
}
