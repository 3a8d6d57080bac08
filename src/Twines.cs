/*
 * In each LateUpdate, snaps this object to the pivot. It then scales its anchored x by one minus
 * centering, so 0.25 turns 100 into 75.
 */
using UnityEngine;

public class Twines : MonoBehaviour {
    public Transform pivot;

    [Range(0f, 1f)]
    public float centering;

    void LateUpdate() {
        transform.position = pivot.position;
        if (centering > 0) {
            RectTransform rt = (RectTransform) transform;
            Vector2 v = rt.anchoredPosition;
            rt.anchoredPosition = new Vector2(v.x*(1-centering), v.y);
        }
    }
}
