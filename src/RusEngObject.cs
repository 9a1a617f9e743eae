/*
 * Hides its object at start if its language tag does not match: English-tagged objects hide under
 * Russian, and Russian-tagged ones hide under any other language.
 */
using UnityEngine;

public class RusEngObject : MonoBehaviour 
{
    public enum eRusEng
    {
        Russian,
        English
    }

    public eRusEng AppearIn;

    void Start()
    {
        if (TranslationManager.Instance.language == SystemLanguage.Russian)
        {
            if (AppearIn == eRusEng.English)
            {
                gameObject.SetActive(false);
            }
        }
        else
        if (AppearIn == eRusEng.Russian)
        {
            gameObject.SetActive(false);
        }
    }
}
