/*
 * Button handler that switches the music to the MidiMenu track.
 */
using UnityEngine;

public class SynchronizationClick : MonoBehaviour 
{
	public SynchronizationClick()
    {
    }

    public void ChangeTrack()
    {
        SoundManager.PlayConnection("MidiMenu", true, 0);
    }
}
