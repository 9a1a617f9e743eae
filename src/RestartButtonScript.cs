/*
 * Restarts the current level through the loading scene after a rewarded video. Sound is muted
 * while the video plays, and the end callback unmutes and restarts whatever the success value is.
 */
using UnityEngine;

public class RestartButtonScript : MonoBehaviour
{
    public bool LoadLvl;
    public bool ForceLoadLvl;

    public void ShowVideo()
    {
        Debug.Log("show video");

        // && binds tighter than ||: the video plays if LoadLvl is set, or if the rate screen
        // exists and is inactive. Otherwise nothing happens.
        if (MainMenuControl.Instance.RateGo && !MainMenuControl.Instance.RateGo.activeInHierarchy || LoadLvl)
        {
            AdColonyManager.Instance.PlayV4VCAd(OnVideoStart, OnVideoEnd);
        }
    }

    public void OnVideoStart()
    {
        SoundManager.Mute(true);
    }

    public void OnVideoEnd(bool success)
    {
        SoundManager.Mute(false);
        RestartLevel();
    }

    public void RestartLevel()
    {
        Debug.Log("restart");

        // The level name is stored in LevelLoader.Level before LoadScene is loaded.
        Slender.LevelLoader.Level = Application.loadedLevelName;
        Application.LoadLevel("LoadScene");
    }
}
