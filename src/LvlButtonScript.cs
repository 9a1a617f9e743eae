/*
 * Level select button. LoadLevel plays a reward video ad, muting sound while it runs, and starts
 * loading SceneName through the loading scene only after the video ends. When WhiteScreen is set,
 * it first flashes that overlay. Update advances the flash enumerator by hand each frame, and
 * _active stops repeated presses from restarting it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LvlButtonScript : MonoBehaviour {
    public string SceneName;
    public GameObject WhiteScreen;
    public MainMenuControl MainMenuControl;
    private bool _active;
    private IEnumerator _loadEnumerator;

    private void Start() {
        NGUITools.SetActive(WhiteScreen, false);
    }
    
    public void LoadLevel() {
        AdColonyManager.Instance.PlayV4VCAd( OnVideoStart, OnVideoEnd);
    }

    public void OnVideoStart() {
        SoundManager.Mute(true);
    }

    public void OnVideoEnd(bool success) {
        SoundManager.Mute(false);
        
        // Loading starts whether or not the video succeeded.
        StartLoading();
    }

    private void StartLoading() {
        if (WhiteScreen == null) {
			Slender.LevelLoader.Level = SceneName;
			SceneManager.LoadScene("LoadScene");
        }
        else {
            if (_active)
                return;
            _active = true;
            _loadEnumerator = AnimateAndLoadLevel();
        }
    }

    private void Update() {
        if (_loadEnumerator != null)    {
			_loadEnumerator.MoveNext();
		}
    }

    private IEnumerator AnimateAndLoadLevel() {
        NGUITools.SetActive(WhiteScreen, true);
        float time = Time.time;
		SoundManager.PlaySFX(MainMenuControl.Instance.AS, SoundManager.Load("button"));
        while (Time.time - time < 0.1f) yield return null;
        NGUITools.SetActive(WhiteScreen, false);
        time = Time.time;
        while (Time.time - time < 0.1f) yield return null;
        // Flash timing is 0.1 s on, 0.1 s off, then two 0.05 s on/off pairs, about 0.4 seconds in
        // all.
        for (int i = 0; i < 2; i++) {
            NGUITools.SetActive(WhiteScreen, true);
            time = Time.time;
            while (Time.time - time < 0.05f) yield return null;
            NGUITools.SetActive(WhiteScreen, false);
            time = Time.time;
            while (Time.time - time < 0.05f) yield return null;
        }
        // An empty SceneName only plays the flash and then re-enables the button.
        if (SceneName != string.Empty) {
            MainMenuControl.State = MainMenuState.None;
            Slender.LevelLoader.Level = SceneName;
            SceneManager.LoadScene("LoadScene");
        }
        else
            _active = false;
    }
}
