/*
 * Button that can report leaving the level, then plays a rewarded video. When the video ends, it
 * unmutes and loads the scene configured in the SceneLoad component on the same object.
 */
using UnityEngine;
using Slender;

public class VideoButton : MonoBehaviour
{
    public bool Leave;
    public bool LoadLvl;
    public bool ForceLoadLvl;

    public void ShowVideo()
    {
        if (Leave)
        {
            GAManager.instance.LeaveLevel();
        }

        // && binds tighter than ||: the video plays if LoadLvl is set, or if the rate screen
        // exists and is inactive.
        if (MainMenuControl.Instance.RateGo && !MainMenuControl.Instance.RateGo.activeInHierarchy || LoadLvl)
        {
            SoundManager.Mute(true);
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

        // Loads whatever the success value is.
        gameObject.GetComponent<SceneLoad>().LoadScene();
    }

    /// <summary>
    /// Unmutes, and loads the scene only when LoadLvl is set and the video finished, or when
    /// ForceLoadLvl is set.
    /// </summary>
    void _unMuteMusic(bool finished)
    {
        SoundManager.Mute(false);

        if ((LoadLvl && finished == true) || ForceLoadLvl)
        {
            gameObject.GetComponent<SceneLoad>().LoadScene();
        }
    }
}
