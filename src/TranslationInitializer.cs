/*
 * Loads the translation XML in Awake so that labels waiting on TranslationManager.Initialized can
 * fill in their text.
 */
using UnityEngine;


public class TranslationInitializer : MonoBehaviour
{
	private void Awake()
	{
		TranslationManager.Instance.Initialize();
	}
}
