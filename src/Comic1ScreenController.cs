/*
 * Drives one comic panel. Show fades the panel in with the alpha tween and then runs the color
 * tween. Hide reverses both tweens in the opposite order. Each step's callback clears its own
 * finished list so handlers do not pile up across calls. On the panel named Comic1Panel it also
 * plays a language-specific narration clip after 3 seconds and a second clip 23 seconds after
 * that.
 */
using System;
using System.Collections;
using UnityEngine;

public class Comic1ScreenController : ComicScreenController {
    public TweenAlpha AlphaTweener;
    public TweenColor ColorTweener;
    public AudioSource AS;

    private void Start() {
        AS = GetComponent<AudioSource>();
        
        if (gameObject.name == "Comic1Panel") {
            StartCoroutine(PlaySound());
        }
    }

    /// <summary>
    /// The waits add up, so the second clip starts about 26 seconds after Start. Any language other
    /// than Russian gets the Eng clips.
    /// </summary>
    public IEnumerator PlaySound() {
        yield return new WaitForSeconds(3f);

        if (TranslationManager.Instance.language == SystemLanguage.Russian)  SoundManager.PlaySFX(AS, SoundManager.Load("Comics1Rus"));
        else SoundManager.PlaySFX(AS, SoundManager.Load("Comics1Eng"));

        yield return new WaitForSeconds(23f);


        if (TranslationManager.Instance.language == SystemLanguage.Russian)  SoundManager.PlaySFX(AS, SoundManager.Load("Comics2Rus"));
        else SoundManager.PlaySFX(AS, SoundManager.Load("Comics2Eng"));
    }

    public override void Show(Action onFinish = null) {
        AlphaTweener.enabled = true;
        AlphaTweener.AddOnFinished(new EventDelegate.Callback(() => {
            ColorTweener.AddOnFinished(new EventDelegate.Callback(() => {
                ColorTweener.onFinished.Clear();
                if (onFinish != null)
                    onFinish();
            }));
            ColorTweener.enabled = true;
            AlphaTweener.onFinished.Clear();
        }));
    }

    public override void Hide(Action onFinish = null) {
        ColorTweener.AddOnFinished(new EventDelegate.Callback(() => {
            AlphaTweener.AddOnFinished(new EventDelegate.Callback(() => {
                if (onFinish != null)
                    onFinish();
                AlphaTweener.onFinished.Clear();
            }));
            AlphaTweener.PlayReverse();
            ColorTweener.onFinished.Clear();
        }));
        ColorTweener.PlayReverse();
    }
}
