/*
 * Plays the comic panels in order while the next scene loads in the background. That scene opens
 * only when loading has reached its held point and the comics are finished or skipped. Start
 * begins the async load and a coroutine that polls its progress. ShowNext steps through Screens,
 * and Update marks the comics finished once Duration seconds have passed. The _menuLoaded,
 * _comicsFinished and _comicsSkipped flags are the shared state that CheckIfReady reads every
 * frame.
 */
using System.Collections;
using UnityEngine;

public class ComicsController : MonoBehaviour {
    private int _screen;
    private AsyncOperation _menuLoader;
    private bool _menuLoaded;
    private bool _comicsFinished;
    private bool _comicsSkipped;
    private bool _billingReady;
    private float _startTime;
    public bool DebugComics;
    public float Duration;
    public GameObject Loading;
    public GameObject Skip;
    public Comic1ScreenController[] Screens;
    private AudioSource AS;
    public Animation BlackScreen;

    public void ShowNext() {
        _screen++;
        SwitchScreens();
    }

    private void Start() {
        AS = GetComponent<AudioSource>();
        SoundManager.SetVolumeSFX(SaveManager.VolumeSfx);
        SoundManager.SetVolumeMusic(SaveManager.VolumeMusic);
        _startTime = Time.time;
        NGUITools.SetActive(Loading, true);
        NGUITools.SetActive(Skip, false);
        if (Application.isEditor)
            _billingReady = true;
        StartCoroutine(LoadMenu());
        StartCoroutine(CheckLoadProgress());
        if (Application.isEditor) {
            _billingReady = true;
        }
    }

    /// <summary>
    /// Shows the current panel from the previous panel's hide callback, so two panels are never
    /// shown together. Stepping past the last panel sets _comicsFinished. Example: with three
    /// screens, _screen 3 hides Screens[2] and then finishes.
    /// </summary>
    private void SwitchScreens() {
        if (_screen > 0) {
            if (_screen <= Screens.Length) {
                Screens[_screen - 1].Hide(() => {
                    if (_screen < Screens.Length)
                        Screens[_screen].Show();
                    else {
                        _comicsFinished = true;
                    }
                });
            }
        }
        else {
            if (_screen < Screens.Length)
                Screens[_screen].Show();
            else {
                _comicsFinished = true;
            }
        }
    }
    
    public IEnumerator LoadMenu() {
        if (SaveManager.TutorialCompleted) {
            _menuLoader = Application.LoadLevelAsync("MainMenu");
        }
        else {
            Slender.LevelLoader.Level = "Antehall Scene";
            _menuLoader = Application.LoadLevelAsync("LoadScene");
        }
        // Holding activation keeps the loaded scene from replacing the comics; progress then stops
        // near 0.9 until CheckIfReady releases it.
        _menuLoader.allowSceneActivation = false;
        yield return _menuLoader;
    }

    private void CheckIfReady() {
        if (_menuLoaded) {
            if (_comicsFinished || _comicsSkipped) {
                _menuLoader.allowSceneActivation = true;
            }
        }
    }
    
    public IEnumerator CheckLoadProgress() {
        // Waits until progress is within 0.01 of 0.9, the value a held async load stops at.
        while (0.9f - _menuLoader.progress > 0.01f) {
            yield return null;
        }
        _menuLoaded = true;
        NGUITools.SetActive(Loading, false);
        if (SaveManager.TutorialCompleted || DebugComics)
            NGUITools.SetActive(Skip, true);
        
        NGUITools.SetActive(Skip, true);
    }

    public void SkipComics() {
        BlackScreen.Play();
        StartCoroutine(_SkipComics());
        StartCoroutine(OffSound(FindObjectOfType<Comic1ScreenController>().AS,0.04f));
    }
    
    public IEnumerator _SkipComics() {
        if (AS.clip && AS.clip.name != "button") {
			SoundManager.PlaySFX(AS, SoundManager.Load("button"));
		}
        // _comicsSkipped is set only after the click sound ends, so the scene switch waits for it.
        while (AS.isPlaying)
            yield return null;
        _comicsSkipped = true;
    }

	/// <summary>
	/// Lowers the volume by VolumeStep each frame and stops the source once it reaches 0.002 or
	/// less; with a step of 0.04, full volume stops after about 25 frames.
	/// </summary>
	public IEnumerator OffSound(AudioSource AS, float VolumeStep) {
        while (AS.volume >= 0.0f) {
            AS.volume -= VolumeStep;

			if (AS.volume <= 0.002f) {
				AS.volume = 0.0f;
				SoundManager.StopSFXObject(AS);
				AS.Stop();
				yield break;
			}
			yield return null;
		}
	}

    private void Update() {
        if (Time.time - _startTime >= Duration)
            _comicsFinished = true;

        CheckIfReady();
    }
}
