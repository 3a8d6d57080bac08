using UnityEngine;

/// <summary>
/// Plays the game's sound effects.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class FishMusic : MonoBehaviour
{
  private static FishMusic _api;
  private AudioSource source;

  public static FishMusic Api
  {
    get
    {
      if (FishMusic._api)
        return FishMusic._api;
      GameObject go = new GameObject("~FishMusic");
      FishMusic._api = go.AddComponent<FishMusic>();
      Object.DontDestroyOnLoad(go);
      return FishMusic._api;
    }
  }

  private void Awake()
  {
    this.source = this.GetComponent<AudioSource>();
  }

  public static void Play(AudioClip clip)
  {
    FishMusic.Api.source.PlayOneShot(clip);
  }
}
