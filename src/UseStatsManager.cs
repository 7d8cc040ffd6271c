/*
 * Each RecordANewPlay adds one to two saved counters, starting from 0 when unset: games played,
 * and the race attempts counted toward the video upgrade.
 */
using Core.Utils;

/// <summary>
/// Counts the player's races.
/// </summary>
public class UseStatsManager : MonoSingleton<UseStatsManager>
{
    protected override void Init()
    {
    }

    public void RecordANewPlay()
    {
        SaveDataManager.SetInt(BucketProgress.GAMES_PLAYED, SaveDataManager.GetInt(BucketProgress.GAMES_PLAYED, 0) + 1);
        SaveDataManager.SetInt(BucketUpgradeSystem.RACE_ATTEMPTS_TOWARDS_VIDEO_UPGRADE, SaveDataManager.GetInt(BucketUpgradeSystem.RACE_ATTEMPTS_TOWARDS_VIDEO_UPGRADE, 0) + 1);
    }
}
