// Stand-in for the audio device's clip list: the names of the clips the game plays.

/// <summary>
/// Names of the game's sound clips.
/// </summary>
public static class AudioClips
{
    public const string BUTTON_POSITIVE = "button_positive";
    public const string UPGRADE = "upgrade";
    public const string PRE_ENGINE = "pre_engine";
}
