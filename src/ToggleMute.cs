/*
 * Toggles global audio between silent and full volume and mirrors the result into a visual state
 * whenever enabled.
 */
using UnityEngine;

public class ToggleMute : MonoBehaviour {
    public torlabex.vs.VisualState vs;

    private void OnEnable() {
        Refresh();
    }

    public void Toggle() {
        // Any volume above zero, even 0.3, counts as on and mutes to zero.
        AudioListener.volume = AudioListener.volume > 0f ? 0 : 1;
        Refresh();
    }

    private void Refresh() {
        if (vs == null) return;
        vs.state = AudioListener.volume > 0f ? 1 : 0;
    }
}
