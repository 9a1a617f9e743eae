/*
 * Toggles gameplay pause by flipping LvlMainScript.Paused, muting or unmuting SFX, and disabling
 * or re-enabling player movement. Awake runs the inherited Start and then finds each dependency by
 * type.
 */
using UnityEngine;

public class PauseButtonScript : GUIButtonScript
{
    private PlayerMovementController _fpsControl;
    private SlenderAI AI;
    private LvlMainScript MS;
    private GameplayHudController HUD;
    
    void Awake()
    {
        Start();
        _fpsControl = FindObjectOfType<PlayerMovementController>();
        AI = FindObjectOfType<SlenderAI>();
        MS = FindObjectOfType<LvlMainScript>();	
        HUD = FindObjectOfType<GameplayHudController>();	
    }

    /// <summary>
    /// A pure toggle: a second call undoes the first, so callers check MS.Paused first, as
    /// TutorialController does.
    /// </summary>
    public void Pause()
    {
        PlayerScript ps = _fpsControl.GetComponent<PlayerScript>();
        if(MS.Paused)
        {
            SoundManager.MuteSFX(false);
            _fpsControl.enabled = true;
            MS.Paused = false;
        }
        else
        {
            SoundManager.MuteSFX(true);
            _fpsControl.enabled = false;
            MS.Paused = true;
        }
    }
}
