/*
 * Checks that save data written through SaveDataManager survives a restart that keeps stored data,
 * and how that data is laid out in PlayerPrefs. Registered keys are gathered into one PlayerPrefs
 * string per bucket and are not stored under their own names. An unregistered key, such as the
 * level-fail counter, is stored directly as a string under its own name.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Save data kept in buckets and read back after a restart.
/// </summary>
public class SaveDataTests
{
    [Fact]
    public void EveryTypeOfValueIsReadBackAfterARestart()
    {
        GameScene.Restart(true);
        SaveDataManager.SetInt(BucketProgress.CURRENT_LEVEL, 7);
        SaveDataManager.SetLong(BucketGameplay.DOUBLE_COIN_TIME_STAMP, 1234567890123L);
        SaveDataManager.SetBool(BucketUpgradeSystem.UPGRADE_BUTTONS_FTUE_SHOWN, true);
        SaveDataManager.SetInt(BucketOfflineEarnings.TIME_BANK, 30);

        // Restart(false) keeps saved data. Each value is read back with a default that differs
        // from the value written, so a lost value would fail the check.
        GameScene.Restart(false);

        Assert.Equal(7, SaveDataManager.GetInt(BucketProgress.CURRENT_LEVEL, 1));
        Assert.Equal(1234567890123L, SaveDataManager.GetLong(BucketGameplay.DOUBLE_COIN_TIME_STAMP, 0L));
        Assert.True(SaveDataManager.GetBool(BucketUpgradeSystem.UPGRADE_BUTTONS_FTUE_SHOWN, false));
        Assert.Equal(30, SaveDataManager.GetInt(BucketOfflineEarnings.TIME_BANK, 0));
        // A key that was never written returns the default given.
        Assert.Equal(1, SaveDataManager.GetInt(BucketProgress.HIGH_SCORE, 1));
    }

    [Fact]
    public void EachKeyIsKeptInItsBucketAndAnUnregisteredKeyUnderItsOwnName()
    {
        GameScene.Restart(true);
        SaveDataManager.SetInt(BucketUpgradeSystem.SPEED_LEVEL, 3);
        SaveDataManager.SetBool(BucketUpgradeSystem.SPEED_UPGRADE_ACTIVE, true);
        SaveDataManager.SetInt(BucketGameplay.LAST_MISSION_UNLOCK, 4);
        SaveDataManager.SetInt("CURRENT_LEVEL_FAILS", 2);

        Assert.Contains("SPEED_LEVEL", PlayerPrefs.GetString("BUCKET_UPGRADE_SYSTEM"));
        Assert.Contains("SPEED_UPGRADE_ACTIVE", PlayerPrefs.GetString("BUCKET_UPGRADE_SYSTEM"));
        Assert.Contains("LAST_MISSION_UNLOCK", PlayerPrefs.GetString("BUCKET_GAMEPLAY"));
        // The bucketed key has no PlayerPrefs entry of its own; it exists only inside its bucket's
        // string.
        Assert.False(PlayerPrefs.HasKey(BucketUpgradeSystem.SPEED_LEVEL));
        Assert.Equal("2", PlayerPrefs.GetString("CURRENT_LEVEL_FAILS"));
        GameScene.Restart(false);
        Assert.Equal(2, SaveDataManager.GetInt("CURRENT_LEVEL_FAILS", 0));
    }
}
