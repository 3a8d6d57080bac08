/*
 * Paints a board's background gradient from the asset database's depth colours, using the entry at
 * the board index and the one after it. It then marks the graphic dirty so it redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class SeaLevelColor : MonoBehaviour, IRecycleLVItem
{
    public UnityEngine.UI.Extensions.Gradient bgColor;
    int lastIndex;

    public void Reset(int index) {
        lastIndex = index;
        Refresh();
    }
    public void Refresh() {

        bgColor.vertex2 = AssetDB.Api.depthColors[lastIndex];
        bgColor.vertex1 = AssetDB.Api.depthColors[lastIndex + 1];
        bgColor.GetComponent<UnityEngine.UI.Graphic>().SetAllDirty();
    }

}
