/*
 * Menu button that plays the click sound and switches the shared MainMenuControl to its Screen
 * state. Start finds the scene's main script.
 */
using UnityEngine;

public class GUIButtonScript : MonoBehaviour {
    [Tooltip("Screen двигается в 0,0,0 в локальных координатах")]
    public MainMenuState Screen;

    protected MainScript Main;

    protected void Start() {
        Main = FindObjectOfType<MainScript>() ?? FindObjectOfType<LvlMainScript>();
    }

    public void SetScreen() {
        SoundManager.PlaySFX(MainMenuControl.Instance.AS, SoundManager.Load("button"));
        
        MainMenuControl.Instance.State = Screen;
    }
}
