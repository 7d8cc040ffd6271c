using UnityEngine;

/// <summary>
/// The chances of a boost and of a slow-down in a track section, by level: boosts get rarer and
/// slow-downs commoner as the levels go up.
/// </summary>
public static class TrackController
{
    public static float OverrideProbabilityOfTurboBoost(int level)
    {
        return Mathf.Clamp(0.5f - 0.02f * level, 0.2f, 0.5f);
    }

    public static float OverrideProbabilityOfSlowDown(int level)
    {
        return Mathf.Clamp(0.1f + 0.03f * level, 0.1f, 0.5f);
    }
}
