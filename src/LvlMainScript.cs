/*
 * Level main script that holds the pause flag and maps the sensitivity slider's 0..1 value onto
 * 0.1..1 for player movement.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class LvlMainScript : MainScript {
    [HideInInspector]
    public bool Paused;
    [HideInInspector]
	public PlayerMovementController MSPController;

    private void Start() {
        base.Start();
        MSPController = FindObjectOfType<PlayerMovementController>();
        MSPController.Sensitivity = Mathf.Lerp(0.1f, 1f, SensSlider.value);
    }
}
