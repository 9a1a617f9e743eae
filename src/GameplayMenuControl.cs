/*
 * In-level menu controller. Start shows the HUD, starts the player's health coroutine, and plays
 * the tutorial clip after one second while the tutorial is unfinished. Escape switches between the
 * HUD and the pause screen, and backs out of settings.
 */
using UnityEngine;

public class GameplayMenuControl : MainMenuControl {
    public PauseButtonScript PauseButton;
    private LvlMainScript MS;
    private PlayerScript player;
	private GameplayHudController HUD;

    private void Start() {
		AS = GetComponent<AudioSource>();
		HUD = GuiGo.GetComponent<GameplayHudController>();
		player = FindObjectOfType<PlayerScript>();
		MS = FindObjectOfType<LvlMainScript>();

		State = MainMenuState.GUI;
		// Health drain starts together with the level; the HUD runs the low-health flash while it shows.
		player.StartCoroutine (player.ConsumeHp());
		if (FindObjectOfType<TutorialController>().State != TutorialState.Finished) 
			Invoke ("PlayAudio",1f);
    }

	/// <summary>
	/// Picks the win or lose state by whether the lose screen object is already active.
	/// </summary>
	public void ShowScreen() {
		if (LoseScreenGo.activeInHierarchy)
			State = MainMenuState.LoseScreen;
		else
			State = MainMenuState.WinScreen;
	}

	private void PlayAudio() {
		SoundManager.MuteSFX(false);
		SoundManager.PlaySFX(FindObjectOfType<TutorialController>().AS, FindObjectOfType<TutorialController>().AS.clip, false, 0f, SoundManager.GetVolumeSFX());
	}

	private void Update() {
     
        // Ignored while _transition is set. PauseButton.Pause is called only when MS.Paused does
        // not already match the target screen: unpaused when opening the main screen, paused when
        // returning to the HUD.
        if (Input.GetKeyDown(KeyCode.Escape) && !_transition) {
           
            if (_currentScreen == GuiGo) {
                if (!MS.Paused)
                    PauseButton.Pause();
                State = MainMenuState.MainScreen;
            } else if (_currentScreen == MainScreenGo) {
                if (MS.Paused)
                    PauseButton.Pause();
                State = MainMenuState.GUI;
            } else if (_currentScreen == SettingsGo) {
                SettingsCancelButton.Cancel();
                State = MainMenuState.MainScreen;
            }
        }
    }
}
