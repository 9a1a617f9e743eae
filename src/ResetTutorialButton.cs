/*
 * Shows whether the tutorial is completed and lets the player reset it. The button is enabled only
 * while the saved flag is set, and a reset saves the cleared flag, disables the button and
 * switches the label.
 */
using UnityEngine;

public class ResetTutorialButton : MonoBehaviour 
{
    public UIButton Button;
    public UILabel Label;

	void Start() 
    {
        if(SaveManager.TutorialCompleted)
        {
            Button.isEnabled = true;
            Label.text = TranslationManager.Instance.GetTranslation("MainMenu_TutComp");
        }
        else 
        {
            Label.text = TranslationManager.Instance.GetTranslation("MainMenu_TutUnComp");
            Button.isEnabled = false;
        }
    }

    /// <summary>
    /// Does nothing when the tutorial is not marked completed.
    /// </summary>
    public void ResetTut()
    {
        if(SaveManager.TutorialCompleted)
        {
            SaveManager.TutorialCompleted = false;
            SaveManager.Save();
            Button.isEnabled = false;
            Label.text = TranslationManager.Instance.GetTranslation("MainMenu_TutUnComp");
        }
    }
}
