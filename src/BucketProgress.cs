/*
 * Registers fifteen progress keys to this bucket in the caller's dictionary, covering scores, play
 * counts, level, player name, trial skin and prize box state, and returns its own bucket key.
 * AddKeys must run once per dictionary, because a second call adds the same keys again and
 * Dictionary.Add then throws.
 */
using System.Collections.Generic;

public class BucketProgress : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_PROGRESS";

    public const string NUMBER_OF_ONE_LAST_CHANCE_USED = "NUMBER_OF_ONE_LAST_CHANCE_USED";
    public const string HIGH_SCORE = "HIGH_SCORE";
    public const string TIMES_HIGHSCORE_BEATEN = "TIMES_HIGHSCORE_BEATEN";
    /// <summary>
    /// Keys are matched on the string value, which here differs from the constant name;
    /// CHALLENGES_COMPLETED is the same. Refer to these keys through the constants rather than
    /// retyping them.
    /// </summary>
    public const string GAMES_PLAYED = "GAMES_PLAYES";
    public const string COMPLETED_FIRST_PLAY_FTUE = "COMPLETED_FIRST_PLAY_FTUE";
    public const string CHALLENGES_COMPLETED = "CHLLENGES_COMPLETED";
    public const string CURRENT_LEVEL = "CURRENT_LEVEL";
    public const string PLAYER_NAME = "PLAYER_NAME";
    public const string LAST_DAY_PLAYED = "LAST_DAY_PLAYED";
    public const string NUMBER_OF_DAYS_PLAYED = "NUMBER_OF_DAYS_PLAYED";
    public const string HAS_CHANGED_NAME = "HAS_CHANGED_NAME";
    public const string FREE_TRIAL_SKIN = "FREE_TRIAL_SKIN";
    public const string PREVIOUS_SKIN_BEFORE_TRIAL = "PREVIOUS_SKIN_BEFORE_TRIAL";
    public const string SHOULD_SPAWN_COIN_BOX_ON_THIS_LEVEL = "SHOULD_SPAWN_COIN_BOX_ON_THIS_LEVEL";
    public const string PRIZE_BOX_FAIL_COUNT = "PRIZE_BOX_FAIL_COUNT";

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        // The base keys are registered before the fifteen below.
        base.AddKeys(keyBucketDict);

        keyBucketDict.Add(NUMBER_OF_ONE_LAST_CHANCE_USED, this);
        keyBucketDict.Add(HIGH_SCORE, this);
        keyBucketDict.Add(TIMES_HIGHSCORE_BEATEN, this);
        keyBucketDict.Add(GAMES_PLAYED, this);
        keyBucketDict.Add(COMPLETED_FIRST_PLAY_FTUE, this);
        keyBucketDict.Add(CHALLENGES_COMPLETED, this);
        keyBucketDict.Add(CURRENT_LEVEL, this);
        keyBucketDict.Add(PLAYER_NAME, this);
        keyBucketDict.Add(LAST_DAY_PLAYED, this);
        keyBucketDict.Add(NUMBER_OF_DAYS_PLAYED, this);
        keyBucketDict.Add(HAS_CHANGED_NAME, this);
        keyBucketDict.Add(FREE_TRIAL_SKIN, this);
        keyBucketDict.Add(PREVIOUS_SKIN_BEFORE_TRIAL, this);
        keyBucketDict.Add(SHOULD_SPAWN_COIN_BOX_ON_THIS_LEVEL, this);
        keyBucketDict.Add(PRIZE_BOX_FAIL_COUNT, this);
    }

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }
}
