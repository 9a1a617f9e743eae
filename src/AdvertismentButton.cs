/*
 * Picks a store link for the running platform in Start and opens it when OpenUrl is called, first
 * marking the game as rated in the save if RateButton is set.
 */
using UnityEngine;

public class AdvertismentButton : MonoBehaviour
{

    public string AndroidAdvURL;
    public string AndroidAdvURLFree;
    public string AppleAdvURL;
    public string AppleAdvURLFree;
    public string WinAdvURL;
    public string WinAdvURLFree;
    public bool RateButton = false;
    private string AdvURL;

    public bool disable_on_ios = false;


    void Start()
    {
        // Platform is compared by its enum name, and the macOS and Windows editors use the Android
        // links. Each branch ends up holding the Free link, and on any other platform AdvURL stays
        // null.
        string platform = Application.platform.ToString();
        if (platform == "Android" || platform == "OSXEditor" || platform == "WindowsEditor")
        {
            AdvURL = AndroidAdvURL;
            AdvURL = AndroidAdvURLFree;
        }
        else if (platform == "IPhonePlayer")
        {
            AdvURL = AppleAdvURL;
            AdvURL = AppleAdvURLFree;
        }
        else if (platform == "WindowsPlayer")
        {
            AdvURL = WinAdvURL;
            AdvURL = WinAdvURLFree;
        }
        
    }
    public void OpenUrl()
    {
        Debug.Log("Open URL");
        if (RateButton)
        {
            // Rated is written to disk before the URL opens.
            SaveManager.Rated = true;
            SaveManager.Save();
        }
        Application.OpenURL(AdvURL);
    }
}
