/// <summary>
/// Tutorial steps in order; TutorialController picks each step's clip by its number, so the order
/// matters.
/// </summary>
public enum TutorialState
{
    None = 0,
    StartTutorial,
    StartTutorial1,
    StartTutorial2,
    StartTutorial3,
    StartTutorial4,
    WalkingTutorial,
    HpTutorial,
    KeysTutorial,
    CollectionTutorial,
    Collection2Tutorial,
    EndScreen1,
    EndScreen2,
    EndScreen3,
    Finished
}
