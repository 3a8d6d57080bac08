/*
 * Steps the sky through a fixed colour list and wraps back to the first colour after the last.
 * Each step plays an effect animation tinted with the new colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using DG.Tweening;

public class SkyColor : MonoBehaviour {
    public Color[] listColors;
    public UnityEngine.UI.Extensions.Gradient[] g1;
    public UnityEngine.UI.Extensions.Gradient[] g2;
    public Graphic g;
    public Graphic effectGraphic;
    public Animator effect;
    int colorIndex;


    [ContextMenu("Randomize")]
    public void Randomize() {
        colorIndex = (colorIndex + 1) % listColors.Length;
        Color c = listColors[colorIndex];
        effectGraphic.color = c;
		effect.Play("Sky_color");
        
        // The main graphic fades to the new colour over 0.2 s after a 0.8 s delay.
        g.DOColor(c, 0.2f).SetDelay(0.8f);
    }
}
