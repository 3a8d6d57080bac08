/*
 * A singleton that plays one-shot sound clips: Play goes through Api, which makes a lasting
 * "~FishMusic" object on first use, and RequireComponent gives that object the AudioSource that
 * Awake fetches.
 */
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
      // A destroyed instance tests false here, so it is replaced.
      if (_api)
        return _api;
      GameObject go = new GameObject("~FishMusic");
      _api = go.AddComponent<FishMusic>();
      Object.DontDestroyOnLoad(go);
      return _api;
    }
  }

  private void Awake()
  {
    this.source = this.GetComponent<AudioSource>();
  }

  public static void Play(AudioClip clip)
  {
    Api.source.PlayOneShot(clip);
  }
}
