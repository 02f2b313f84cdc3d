using UnityEngine;

/// <summary>
/// Remembers which menu the player is in.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public enum MenuState
    {
        MAIN_MENU,
        WORLD_MAP,
        CAREER_MENU,
        VERSUS_MENU
    }

    public static MenuState state;
}
