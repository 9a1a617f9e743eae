using UnityEngine;

public class LoadLvl : MonoBehaviour {
	public string LvlName;
	// Use this for initialization
	void Start ()
	{
		// Loads the named scene as soon as this object starts.
		Application.LoadLevel(LvlName);
	}
}
