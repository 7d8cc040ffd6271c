/*
 * Groups five gameplay save keys under one bucket: AddKeys maps each key to this instance in the
 * caller's dictionary, so a lookup by key finds this bucket, and GetBucketKey returns the bucket's
 * own name.
 */
using System.Collections.Generic;

public class BucketGameplay : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_GAMEPLAY";

    public const string NEW_COMPLETED_MISSIONS_COUNT = "NEW_COMPLETED_MISSIONS_COUNT";
    public const string NEW_COMPLETED_MISSIONS = "NEW_COMPLETED_MISSIONS";
    public const string LAST_MISSION_UNLOCK = "LAST_MISSION_UNLOCK"; 
    public const string DOUBLE_COIN_TIME_STAMP = "DOUBLE_COIN_TIME_STAMP";
    public const string NEXT_VIP_COIN_TIME = "NEXT_VIP_COIN_TIME";

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        // Base keys go in first, then these five; Dictionary.Add throws on any key already
        // present, so these strings must differ from every other key in the same dictionary.
        base.AddKeys(keyBucketDict);

        keyBucketDict.Add(NEW_COMPLETED_MISSIONS, this);
        keyBucketDict.Add(NEW_COMPLETED_MISSIONS_COUNT, this);
        keyBucketDict.Add(LAST_MISSION_UNLOCK, this);
        keyBucketDict.Add(DOUBLE_COIN_TIME_STAMP, this);
        keyBucketDict.Add(NEXT_VIP_COIN_TIME, this);
    }

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }
}
