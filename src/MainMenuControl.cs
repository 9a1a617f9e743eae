/*
 * Shows one menu screen at a time from a set of screen objects and handles back navigation with
 * Escape. Setting State first fades the current screen out. Only when that finishes does
 * ChangeState hide every listed screen and fade the chosen one in. _transition makes Update ignore
 * Escape until the fade-out has finished. A static flag opens the main screen on the first Start
 * in the process and level select on every later one.
 */
using System;
using System.Linq;
using UnityEngine;

public class MainMenuControl : MonoBehaviour
{
    public GameObject MainScreenGo;
    public GameObject LevelSelectGo;
    public GameObject ItemCollectionGo;
    public GameObject SettingsGo;
    public GameObject CreditsGo;
    public GameObject GuiGo;
    public GameObject WinScreenGo;
    public GameObject LoseScreenGo;
    public GameObject MoreSlenderGo;
    public GameObject ExitGo;
    public GameObject WinComicsGo;
    public GameObject RateGo; 

    public GameObject ItemDescriptionFrame;
    public CancelButtonScript SettingsCancelButton;

    public MainMenuItemCollectionController ItemCollectionController;
    
    /// <summary>
    /// Set in Awake, so the most recently awoken menu is the one other scripts reach, for example
    /// when button scripts read RateGo.
    /// </summary>
    public static MainMenuControl Instance;

    [HideInInspector]
    public AudioSource AS;

    // State
    protected GameObject _currentScreen;
    /// <summary>
    /// True from the moment State is assigned until the fade-out callback has shown the new screen.
    /// </summary>
    protected bool _transition;
    /// <summary>
    /// Static, so it survives scene reloads, which is how a return to this scene is told apart from
    /// the first launch.
    /// </summary>
    static bool loaded_once;
    /// <summary>
    /// Write-only. If _currentScreen is null, SwitchScreen runs the callback at once, so the new
    /// screen appears in the same call.
    /// </summary>
    public MainMenuState State
    {
        set
        {
            _transition = true;
            SwitchScreen(_currentScreen, false, () =>
            {
                ChangeState(value);
                _transition = false;
            });
        }
    }

    /// <summary>
    /// Every listed screen is hidden first, so at most one is active afterwards. An unhandled state
    /// leaves them all hidden.
    /// </summary>
    private void ChangeState(MainMenuState state)
    {
        DisableAll();

        switch (state)
        {
            case MainMenuState.Credits:
                SwitchScreen(CreditsGo, true);
                break;
            case MainMenuState.GUI:
                SwitchScreen(GuiGo, true);
                break;
            case MainMenuState.ItemCollection:
                SwitchScreen(ItemCollectionGo, true);
                break;
            case MainMenuState.LevelSelect:
                SwitchScreen(LevelSelectGo, true);
                break;
            case MainMenuState.LoseScreen:
                SwitchScreen(LoseScreenGo, true);
                break;
            case MainMenuState.MainScreen:
                SwitchScreen(MainScreenGo, true);
                break;
            case MainMenuState.Settings:
                SwitchScreen(SettingsGo, true);
                break;
            case MainMenuState.WinScreen:
                SwitchScreen(WinScreenGo, true);
                break;
            case MainMenuState.MoreSlender:
                SwitchScreen(MoreSlenderGo, true);
                break;
            case MainMenuState.Exit:
                SwitchScreen(ExitGo, true);
                break;
            case MainMenuState.WinComics:
                SwitchScreen(WinComicsGo, true);
                break;
            case MainMenuState.Rate:
                SwitchScreen(RateGo, true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// A null screen only invokes onDisabled, which keeps the State setter working before any
    /// screen is current. The fade-in lasts 0.01 s and the fade-out 0.5 s. A TweenColor is expected
    /// wherever a TweenAlpha is present.
    /// </summary>
    private void SwitchScreen(GameObject screen, bool isEnabled, Action onDisabled = null)
    {
        if (screen == null)
        {
            if (onDisabled != null)
            {
                onDisabled();
            }
            return;
        }

        var alphaTween = screen.GetComponent<TweenAlpha>();
        var colorTween = screen.GetComponent<TweenColor>();
        if (isEnabled)
        {
            NGUITools.SetActive(screen, true);
            _currentScreen = screen;
            if (alphaTween == null) //если вообще нет прозрачных объектов
            {
                return;
            }
            alphaTween.duration = 0.01f;
            colorTween.duration = 0.01f;
            // Drops a deactivate handler left by an earlier fade-out, so finishing the fade-in
            // does not hide the screen just shown.
            alphaTween.onFinished.Clear();
            alphaTween.PlayForward();
            colorTween.PlayForward();
        }
        else
        {
            if (alphaTween != null)
            {
                alphaTween.duration = 0.5f;
                colorTween.duration = 0.5f;
                // Ensures only this call's deactivate-and-callback handler runs, instead of
                // stacking one per fade-out.
                alphaTween.onFinished.Clear();
                alphaTween.AddOnFinished(() =>
                {
                    NGUITools.SetActive(screen, false);
                    if (onDisabled != null)
                    {
                        onDisabled();
                    }
                });

                alphaTween.PlayReverse();
                colorTween.PlayReverse();
            }
            else
            {
                NGUITools.SetActive(screen, false);
                if (onDisabled != null)
                {
                    onDisabled();
                }
            }
        }
    }

    protected void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Trace: after DisableAll, _currentScreen is null, so the first assignment shows MainScreenGo
    /// immediately. On later loads the second assignment then fades that screen out and brings up
    /// level select.
    /// </summary>
    void Start () 
    {
        AS = GetComponent<AudioSource>();

        DisableAll();
        State = MainMenuState.MainScreen;

        if (!loaded_once) 
        {
            State = MainMenuState.MainScreen;
            loaded_once = true;
        }
        else
        {
            State = MainMenuState.LevelSelect;
        }
	}

    protected void DisableAll()
    {
        // Unassigned screens are filtered out, so missing references are skipped rather than
        // passed to SetActive.
        var allScreens = new[] { CreditsGo, GuiGo, ItemCollectionGo, LevelSelectGo, LoseScreenGo, 
            MainScreenGo, SettingsGo, WinScreenGo, ExitGo, WinComicsGo, RateGo }
        .Where(screen => screen != null);
        foreach (var screen in allScreens)
        {
            NGUITools.SetActive(screen, false);
        }
    }
	
	/// <summary>
	/// Screens with no branch below, such as GUI, win, lose, exit and rate, ignore Escape.
	/// </summary>
	void Update () 
    {
	    if (!Input.GetKeyDown(KeyCode.Escape) || _transition)
        {
	        return;
	    }
	    if (_currentScreen == MainScreenGo)
	    {
	        State = MainMenuState.Exit;
	    }
        else if (_currentScreen == CreditsGo)
        {
            State = MainMenuState.MainScreen;
        }
        else if (_currentScreen == LevelSelectGo)
        {
            State = MainMenuState.MainScreen;
        }
        else if (_currentScreen == ItemCollectionGo)
        {
            // The first Escape closes an open item description and the next one returns to the
            // main screen.
            if (ItemDescriptionFrame.activeSelf)
            {
                ItemCollectionController.HideItemDescription();
            }
            else
            {
                State = MainMenuState.MainScreen;
            }
        }
        else if (_currentScreen == SettingsGo)
        {
            // Settings are cancelled through their cancel button before returning.
            SettingsCancelButton.Cancel();
            State = MainMenuState.MainScreen;
        }
        else if (_currentScreen == MoreSlenderGo)
        {
            State = MainMenuState.MainScreen;
        }
        else if (_currentScreen == WinComicsGo)
        {
            // Re-assigning the same state fades the comics screen out and then shows it again.
            State = MainMenuState.WinComics;
        }
	}
}
