/*
 * Keeps at most one screen open: opening one destroys those opened before and tracks the new
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the game's screens from their prefabs in Resources, closing the ones open before.
/// </summary>
public static class SkiddyCarScreenManager
{
    public enum Screen
    {
        START_SCREEN,
        GAME_SCREEN,
        GAME_OVER_SCREEN
    }

    /// <summary>
    /// Indexed by the Screen value, so these paths must stay in the enum's order; e.g.
    /// GAME_OVER_SCREEN is 2, the third path.
    /// </summary>
    private static readonly string[] SCREEN_PATHS = { "Prefabs/Screens/StartScreen", "Prefabs/Screens/GameScreen", "Prefabs/Screens/GameOverScreen" };

    private static readonly List<UI.Screen> m_openScreens = new List<UI.Screen>();

    public static UI.Screen ReplaceAllScreens(Screen screen)
    {
        foreach (UI.Screen openScreen in m_openScreens)
        {
            // A screen destroyed elsewhere compares equal to null in Unity and is skipped.
            if (openScreen != null)
            {
                Object.Destroy(openScreen.gameObject);
            }
        }
        m_openScreens.Clear();
        UI.Screen opened = Object.Instantiate(Resources.Load<GameObject>(SCREEN_PATHS[(int)screen])).GetComponent<UI.Screen>();
        m_openScreens.Add(opened);
        return opened;
    }
}
