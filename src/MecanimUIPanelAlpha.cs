/*
 * Copies the animator-driven Alpha onto the UIPanel every frame and plays the attached AudioSource
 * clip the first time Alpha goes above 0.99.
 */
using UnityEngine;

public class MecanimUIPanelAlpha : MonoBehaviour
{
    private UIPanel _panel;
    private AudioSource AS;
    [Range(0f, 1f)]
    public float Alpha;
    /// <summary>
    /// Played is never reset, so the sound plays at most once for each instance of the component.
    /// </summary>
    private bool Played = false;

    void Awake()
    {
        AS = GetComponent<AudioSource>();
        _panel = GetComponent<UIPanel>();
        
    }

    void Update()
    {
        _panel.alpha = Alpha;
        if(Alpha > 0.99f)
        {
            if (!AS.isPlaying && !Played)
            {
                SoundManager.PlaySFX(AS, AS.clip, false, 0f, SoundManager.GetVolumeSFX());
                Played = true;
            }
        }
    }
}
