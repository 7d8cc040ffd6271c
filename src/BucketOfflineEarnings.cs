/*
 * Maps the single TIME_BANK key to this bucket in the caller's dictionary and returns the bucket's
 * own key string.
 */
using System.Collections.Generic;

public class BucketOfflineEarnings : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_OFFLINE_EARNINGS";

    public const string TIME_BANK = "TIME_BANK";

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        base.AddKeys(keyBucketDict);

        keyBucketDict.Add(TIME_BANK, this);
    }

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }
}
