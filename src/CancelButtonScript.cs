/*
 * Resets the settings sliders to the saved values without writing anything to disk.
 */
using UnityEngine;



public class CancelButtonScript : GUIButtonScript
{
    public void Cancel()
    {
        Main.VolumeSliderMusic.value = SaveManager.VolumeMusic;
        Main.VolumeSliderSFX.value = SaveManager.VolumeSfx;
        // Reverses the Apply mapping: a sensitivity of 0.55 gives (0.55 - 0.1) / 0.9 = 0.5 on the
        // slider.
        Main.SensSlider.value = (SaveManager.Sensitivity - 0.1f) / 0.9f;
        SoundManager.PlaySFX(MainMenuControl.Instance.AS, SoundManager.Load("button"));
    }
}
