/// <summary>
/// Constant names for the title, menu and game scenes.
/// </summary>
public class DefineSceneName
{
    public const string SCENE_TITLE = "Title";
    public const string SCENE_MENU = "Menu";
    public const string SCENE_GAME = "Game";
}
