using UnityEngine;

/// <summary>
/// A scrolling list that reuses its few children for many items. Each child shows the index that
/// matches its place, and its IRecycleLVItem scripts are reset whenever that index changes.
/// </summary>
public class RecycleLV : MonoBehaviour
{
    public RectTransform content;
    public float itemHeight;
    public int count;

    int[] shown;

    void LateUpdate() {
        int n = content.childCount;
        if (shown == null || shown.Length != n) {
            shown = new int[n];
            for (int i = 0; i < n; i++)
                shown[i] = int.MinValue;
        }

        int first = Mathf.FloorToInt(content.anchoredPosition.y / itemHeight);
        for (int i = 0; i < n; i++) {
            // The index in [first, first + n) that equals i modulo n.
            int index = first + ((i - first) % n + n) % n;
            Transform item = content.GetChild(i);
            bool inRange = index >= 0 && index < count;
            item.gameObject.SetActive(inRange);
            if (!inRange || shown[i] == index)
                continue;

            shown[i] = index;
            item.localPosition = new Vector3(0, -index * itemHeight, 0);
            foreach (IRecycleLVItem recycled in item.GetComponents<IRecycleLVItem>())
                recycled.Reset(index);
        }
    }
}
