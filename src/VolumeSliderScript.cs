using UnityEngine;

/// <summary>
/// Adds nothing to tk2dUIScrollbar; both callbacks are empty.
/// </summary>
public class VolumeSliderScript : tk2dUIScrollbar
{

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
