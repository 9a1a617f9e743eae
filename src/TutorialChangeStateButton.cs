/*
 * Button handler that assigns its configured state to the scene's TutorialController, which then
 * runs that state's changes.
 */
using UnityEngine;

public class TutorialChangeStateButton : MonoBehaviour 
{
    public TutorialState State;

	public void SetTutorialState() 
    {
        var tc = FindObjectOfType<TutorialController>();
        tc.State = State;
	}


}
