/// <summary>
/// The screens MainMenuControl switches between, in the main menu and in a level.
/// </summary>
public enum MainMenuState
{
    None,
    MainScreen,
    LevelSelect,
    ItemCollection,
    Settings,
    Credits,
    GUI,
    WinScreen,
    LoseScreen,
    MoreSlender,
    Exit,
    WinComics,
    Rate
}
