using Core.Utils;
using UnityEngine;

/// <summary>
/// Loads the game's settings once, from the settings file shipped in Resources.
/// </summary>
public class SkiddyCarGameSettingsManager : MonoSingleton<SkiddyCarGameSettingsManager>
{
    private const string SETTINGS_PATH = "GameSettings";

    private SkiddyCarServerObject.SkiddyCarGameSettings m_gameSettings;

    protected override void Init()
    {
    }

    public SkiddyCarServerObject.SkiddyCarGameSettings GetGameSettings()
    {
        if (m_gameSettings == null)
        {
            m_gameSettings = new SkiddyCarServerObject.SkiddyCarGameSettings();
            m_gameSettings.Load(Resources.Load<TextAsset>(SETTINGS_PATH).text);
        }
        return m_gameSettings;
    }
}
