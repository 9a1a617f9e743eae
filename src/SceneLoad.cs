/*
 * Loads LevelName through the intermediate LoadScene. It waits at least Delay seconds and for an
 * optional black-screen animation to finish. LoadScene can be called by other scripts, such as
 * VideoButton, or automatically on Start when OnStart is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

using Slender;

public class SceneLoad : MonoBehaviour 
{
	public string LevelName;
    public float Delay;
    public bool OnStart;

    public bool UseBlackScreen;
    public Animation BlackScreen;

    bool Clicked;

    void Start()
    {
        if(OnStart)
        {
            LoadScene();
        }
    }

    public void LoadScene()
    {
        StartCoroutine(_loadScene());
    }
    
    public IEnumerator _loadScene()
    {
        float StartTime = Time.time;

        if (UseBlackScreen)
        {
            if (!Clicked)
            {
                // Plays the clip backwards from its end. Clicked limits this to the first call,
                // while later calls still wait and load.
                BlackScreen[BlackScreen.clip.name].speed = -1;
                BlackScreen[BlackScreen.clip.name].time = BlackScreen[BlackScreen.clip.name].length;
                BlackScreen.Play();
                Clicked = true;
            }
        }

        // Waits until Delay has passed and an assigned BlackScreen has stopped playing. An
        // assigned animation holds the load even when UseBlackScreen is false.
        while (Time.time - StartTime < Delay || (BlackScreen && BlackScreen.isPlaying))
        {
            yield return null;
        }
        
        if (UseBlackScreen)
        {
            // Restores forward playback after it was reversed above.
            BlackScreen[BlackScreen.clip.name].speed = 1;
        }

        LevelLoader.Level = LevelName;
        SceneManager.LoadScene("LoadScene");
    }
}
