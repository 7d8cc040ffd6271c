/*
 * Assigns seven upgrade keys to this bucket in the caller's dictionary, among them speed, boost
 * and offline earnings levels and a gacha use count, and supplies the bucket's own key.
 */
using System.Collections.Generic;

public class BucketUpgradeSystem : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_UPGRADE_SYSTEM";

    public const string OFFLINE_EARNINGS_LEVEL = "OFFLINE_EARNINGS_LEVEL";
    public const string SPEED_LEVEL = "SPEED_LEVEL";
    public const string BOOST_LEVEL = "BOOST_LEVEL";
    public const string RACE_ATTEMPTS_TOWARDS_VIDEO_UPGRADE = "RACE_ATTEMPTS_TOWARDS_VIDEO_UPGRADE";
    public const string SPEED_UPGRADE_ACTIVE = "SPEED_UPGRADE_ACTIVE";
    public const string UPGRADE_BUTTONS_FTUE_SHOWN = "UPGRADE_BUTTONS_FTUE_SHOWN";
    public const string NUMBER_OF_GACHAS_USED = "NUMBER_OF_GACHAS_USED";
    
    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        // Base keys come first. Each key added here must not already be in the dictionary, or
        // Dictionary.Add throws ArgumentException and the keys after it are never added.
        base.AddKeys(keyBucketDict);

        keyBucketDict.Add(OFFLINE_EARNINGS_LEVEL, this);
        keyBucketDict.Add(SPEED_LEVEL, this);
        keyBucketDict.Add(BOOST_LEVEL, this);
        keyBucketDict.Add(RACE_ATTEMPTS_TOWARDS_VIDEO_UPGRADE, this);
        keyBucketDict.Add(SPEED_UPGRADE_ACTIVE, this);
        keyBucketDict.Add(UPGRADE_BUTTONS_FTUE_SHOWN, this);
        keyBucketDict.Add(NUMBER_OF_GACHAS_USED, this);
    }

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }
}
