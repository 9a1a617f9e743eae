/*
 * Runs the in-level tutorial as a state machine. Each assignment to State calls ChangeState, which
 * applies that state's side effects and then shows only the matching tutorial screen. The first
 * state is set once ItemManager reports that all items are generated: None if the tutorial was
 * completed, otherwise StartTutorial. StartTutorial pauses play, disables movement and hides HUD
 * parts, and later states bring them back one by one. EndScreen3 saves completion, and None
 * restores normal play and frees the narration clips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour
{
    public GameplayHudController HudController;
    public GameObject HpPanel;
    public GameObject LocketFrame;
    public GameObject KeyFrame;
    public GameObject PauseButton;

    public GameObject TutorialContainer;
    public GameObject StartScreen;
    public GameObject StartScreen1;
    public GameObject StartScreen2;
    public GameObject StartScreen3;
    public GameObject StartScreen4;
    public GameObject WalkingTutorialScreen;
    public GameObject HpTutorial;
    public GameObject KeysTutorial;
    public GameObject CollectionTutorial;
    public GameObject Collection2Tutorial;
    public GameObject EndScreen1;
    public GameObject EndScreen2;
    public GameObject EndScreen3;
    public GameObject MayaGhost;

    /// <summary>
    /// Narration clips. Russian clips are indexed by the state value minus 1, clips for every other
    /// language by the value plus 12.
    /// </summary>
    public List<AudioClip> AC;
    LvlMainScript MS;
    private TutorialState _state;
    private GameplayHudController HUD;

    [HideInInspector]
    public AudioSource AS;
    /// <summary>
    /// The setter always runs ChangeState, even when the value is unchanged.
    /// </summary>
    public TutorialState State
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
            ChangeState();
        }
    }

    /// <summary>
    /// Trace: a state with numeric value 3 picks AC[2] in Russian and AC[15] otherwise. Only
    /// non-None states reach this method.
    /// </summary>
    IEnumerator PlayAudio()
    {
        // For StartTutorial the clip is only assigned, not played.
        if (_state == TutorialState.StartTutorial)
        {
            AS.volume = SoundManager.GetVolumeSFX();
            if (TranslationManager.Instance.language == SystemLanguage.Russian)
            {
                AS.clip = AC[(int)_state - 1];
            }
            else
            {
                AS.clip = AC[(int)_state + 12];  
            }
        }
        else
        {
            AS.volume = SoundManager.GetVolumeSFX();
            if (TranslationManager.Instance.language == SystemLanguage.Russian)
            {
                AS.clip = AC[(int)_state - 1];
            }
            else
            {
                AS.clip = AC[(int)_state + 12];
            }

            // SFX are unmuted first because StartTutorial paused the game through Pause, which
            // mutes them.
            SoundManager.MuteSFX(false);
            SoundManager.PlaySFX(AS, AS.clip, false, 0f, SoundManager.GetVolumeSFX());
        }

        yield break;
    }

    /// <summary>
    /// The None/else block runs before the per-state checks, so narration has already started when
    /// the HUD changes apply.
    /// </summary>
    private void ChangeState()
    {
        if (_state == TutorialState.None)
        {
            // The coroutine runs on the player's own component.
            FindObjectOfType<PlayerScript>().StartCoroutine(FindObjectOfType<PlayerScript>().GGPhrases());

            AS.Stop();
            // Clears the clip references so UnloadUnusedAssets can release the clips.
            AC = new List<AudioClip>();
            Resources.UnloadUnusedAssets();

            NGUITools.SetActive(HpPanel, true);
            NGUITools.SetActive(LocketFrame, true);
            NGUITools.SetActive(KeyFrame, true);
            NGUITools.SetActive(PauseButton, true);
            HudController.Init();

            FindObjectOfType<PlayerMovementController>().enabled = true;

            if (MayaGhost != null)
            {
                MayaGhost.SetActive(false);
            }

            // Pause toggles, so this only undoes a pause still active, such as the one
            // StartTutorial set.
            if (MS.Paused)
            {
                PauseButton.GetComponent<PauseButtonScript>().Pause();
            }
        }
        else
        {
            StartCoroutine(PlayAudio());
            AS.mute = false;
        }

        if (_state == TutorialState.StartTutorial)
        {
            // Guarded because Pause toggles: calling it while already paused would resume play.
            if (!MS.Paused)
            {
                FindObjectOfType<PauseButtonScript>().Pause();
            }

            FindObjectOfType<PlayerMovementController>().enabled = false;

            NGUITools.SetActive(HpPanel, false);
            NGUITools.SetActive(LocketFrame, false);
            NGUITools.SetActive(KeyFrame, false);
            NGUITools.SetActive(PauseButton, false);

        }

        if (_state == TutorialState.StartTutorial2)
        {
            if (MayaGhost != null)
            {
                MayaGhost.SetActive(true);
            }
        }

        if (_state == TutorialState.HpTutorial)
        {
            NGUITools.SetActive(HpPanel, true);
        }

        if (_state == TutorialState.KeysTutorial)
        {
            NGUITools.SetActive(KeyFrame, true);
        }

        if (_state == TutorialState.Collection2Tutorial)
        {
            // Uses SetActive directly rather than NGUITools, unlike the other HUD pieces.
            LocketFrame.gameObject.SetActive(true);
        }

        if (_state == TutorialState.EndScreen3)
        {
            SaveManager.TutorialCompleted = true;
            SaveManager.Save();
        }

        ChangeTutorialScreen();
    }

    /// <summary>
    /// The container is active for any non-None state. Each screen is active only for its own
    /// state, so at most one is visible.
    /// </summary>
    private void ChangeTutorialScreen()
    {
        NGUITools.SetActive(TutorialContainer, _state != TutorialState.None);
        NGUITools.SetActive(StartScreen, _state == TutorialState.StartTutorial);
        NGUITools.SetActive(StartScreen1, _state == TutorialState.StartTutorial1);
        NGUITools.SetActive(StartScreen2, _state == TutorialState.StartTutorial2);
        NGUITools.SetActive(StartScreen3, _state == TutorialState.StartTutorial3);
        NGUITools.SetActive(StartScreen4, _state == TutorialState.StartTutorial4);
        NGUITools.SetActive(WalkingTutorialScreen, _state == TutorialState.WalkingTutorial);
        NGUITools.SetActive(HpTutorial, _state == TutorialState.HpTutorial);
        NGUITools.SetActive(KeysTutorial, _state == TutorialState.KeysTutorial);
        NGUITools.SetActive(CollectionTutorial, _state == TutorialState.CollectionTutorial);
        NGUITools.SetActive(Collection2Tutorial, _state == TutorialState.Collection2Tutorial);
        NGUITools.SetActive(EndScreen1, _state == TutorialState.EndScreen1);
        NGUITools.SetActive(EndScreen2, _state == TutorialState.EndScreen2);
        NGUITools.SetActive(EndScreen3, _state == TutorialState.EndScreen3);

     
    }

    /// <summary>
    /// AS and the first State are set only when OnGeneratedAll fires. MS and HUD are found here, so
    /// they are ready for that first ChangeState.
    /// </summary>
    private void Awake()
    {
        FindObjectOfType<ItemManager>().OnGeneratedAll += () =>
        {
            AS = GetComponent<AudioSource>();
            State = SaveManager.TutorialCompleted ? TutorialState.None : TutorialState.StartTutorial;

            if (MayaGhost)
            {
                MayaGhost.SetActive(false);
            }
        };

        MS = FindObjectOfType<LvlMainScript>();
        HUD = FindObjectOfType<GameplayHudController>();
    }
}
