/*
 * Commits the settings sliders: it sends the volumes to SoundManager, stores the volumes and
 * sensitivity in SaveManager, and writes the save once every value is set.
 */
using UnityEngine;




public class ApplyButtonScript : GUIButtonScript
{
    public void Apply()
    {
        SoundManager.SetVolumeSFX(Main.VolumeSliderSFX.value);
        SoundManager.SetVolumeMusic(Main.VolumeSliderMusic.value);
        SaveManager.VolumeSfx = Main.VolumeSliderSFX.value;
        SaveManager.VolumeMusic = Main.VolumeSliderMusic.value;
        // Slider range 0..1 maps to sensitivity 0.1..1.0, so a slider value of 0.5 gives 0.55.
        // CancelButtonScript reverses this mapping.
        SaveManager.Sensitivity = Mathf.Lerp(0.1f, 1.0f, Main.SensSlider.value);
        SoundManager.PlaySFX(MainMenuControl.Instance.AS, SoundManager.Load("button"));
        // Only when Main is a LvlMainScript does the controller get the new sensitivity right
        // away; the SlenderAI noise source, if there is one, is also muted.
        if(Main as LvlMainScript != null)
        {
            (Main as LvlMainScript).MSPController.Sensitivity = SaveManager.Sensitivity;
            if(GameObject.FindObjectOfType<SlenderAI>() != null)
            {
                GameObject.FindObjectOfType<SlenderAI>().NoiseAS.volume = 0;
            }
        }
        SaveManager.Save();
    }
}
