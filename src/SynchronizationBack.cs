/*
 * Button handler that switches the music to the main menu track.
 */
using UnityEngine;

public class SynchronizationBack : MonoBehaviour 
{
	public SynchronizationBack()
    {
    }

    public void ChangeTrack()
    {
        SoundManager.PlayConnection("Main Menu", true, 0);
    }
}
