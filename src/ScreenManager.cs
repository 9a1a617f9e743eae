using UnityEngine;

/// <summary>
/// Empty component; both callbacks do nothing.
/// </summary>
public class ScreenManager : MonoBehaviour 
{
	void Start() 
    {
		
	}
	
	// Update is called once per frame
	void Update() 
    {

	}
}
