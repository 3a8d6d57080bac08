/*
 * Plays the assigned clip through FishMusic when a UI button calls OnClick.
 */
using UnityEngine;

public class ButtonAudio : MonoBehaviour
{
  public AudioClip clip;

  public void OnClick()
  {
    FishMusic.Play(this.clip);
  }
}
