/*
 * Slides a panel in and out with a position tween. There is a 25% chance it appears on start, each
 * click toggles it, and once shown it hides itself after 4 seconds.
 */
using UnityEngine;
using System.Collections;

public class MoreSlender : MonoBehaviour 
{
    public TweenPosition Anim;
    bool ShowAdv;

    void Start()
    {
        // The integer Range returns 0–99, so values 0–24 pass: 25 of 100.
        if (Random.Range(0, 100) < 25)
        {
            Click();
        }
    }

	/// <summary>
	/// Hiding flips ShowAdv to false, which also ends a running DelayPlay loop early.
	/// </summary>
	public void Click()
    {
        if (ShowAdv)
        {
            Anim.PlayReverse();
            ShowAdv = !ShowAdv;
        }
        else 
        {
            StartCoroutine(DelayPlay());
            //restart delay to auto hide
        }
       
    }

    /// <summary>
    /// Shows the panel if hidden, then waits until 4 s have passed or ShowAdv is cleared. In both
    /// cases it finishes by reversing the tween and clearing the flag.
    /// </summary>
    IEnumerator DelayPlay()
    {
        if(!ShowAdv)
        {
            Anim.PlayForward();
            ShowAdv = !ShowAdv;
        }

        float StartTime = Time.time;
        while (ShowAdv && Time.time - StartTime < 4.0f)
        {
            yield return null;
        }

        Anim.PlayReverse();
        ShowAdv = false;
    }

}
