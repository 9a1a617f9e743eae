/*
 * Applies saved settings when the scene starts: fills the volume and sensitivity sliders, passes
 * the volumes to SoundManager, and starts the menu music only in the MainMenu scene.
 */
using UnityEngine;

public class MainScript : MonoBehaviour 
{
	public UISlider VolumeSliderSFX;
	public UISlider VolumeSliderMusic;
    public UISlider SensSlider;

    
    protected void Start()
    {
        SoundManager.MuteSFX(false);
        VolumeSliderSFX.value = SaveManager.VolumeSfx;
        VolumeSliderMusic.value = SaveManager.VolumeMusic;
        // Maps saved sensitivity onto the slider's 0–1 range: 0.1 gives 0, 1.0 gives 1, and 0.55
        // gives (0.55−0.1)/0.9 = 0.5.
        SensSlider.value = (SaveManager.Sensitivity - 0.1f) / 0.9f;

        SoundManager.SetVolumeSFX(VolumeSliderSFX.value);
        SoundManager.SetVolumeMusic(VolumeSliderMusic.value);

        if (Application.loadedLevelName == "MainMenu")
        {
            SoundManager.PlayConnection("Main Menu", false, 0);
        }
    }
}
