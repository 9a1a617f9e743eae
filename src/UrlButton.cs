/*
 * Opens every URL in the Url array, in order, when OpenBrowser is called.
 */
using UnityEngine;

public class UrlButton : MonoBehaviour
{
    public string[] Url;

    public void OpenBrowser()
    {
        foreach (string url in Url)
        {
            Application.OpenURL(url);
        }
    }
}
