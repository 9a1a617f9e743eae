/*
 * Activates the free collection object on start if it is assigned, and leaves the paid one
 * untouched.
 */
using UnityEngine;

public class FREEPaidCollectionControl : MonoBehaviour
{
    public GameObject FREECollection;
    public GameObject PAIDCollection;
	
	// Use this for initialization
	void Start ()
	{
	    if (FREECollection)
        FREECollection.SetActive(true);
    }
}
