/*
 * Fills the required UILabel with the translation for the key in Parameter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TranslationLabel : MonoBehaviour
{

    public string Parameter;

    void OnEnable()
    {
        GetComponent<UILabel>().text = TranslationManager.Instance.GetTranslation(Parameter);
    }

    /// <summary>
    /// OnEnable can run before the manager is initialized and set an error string. Start waits
    /// frame by frame for Initialized and then sets the text again.
    /// </summary>
    IEnumerator Start()
    {
        while (!TranslationManager.Initialized)
        {
            yield return null;
        }
        GetComponent<UILabel>().text = TranslationManager.Instance.GetTranslation(Parameter);
    }
}
