using System.Collections.Generic;
using System.Globalization;
using Core.Utils;
using UnityEngine;

/// <summary>
/// The game's saved data. A key is read and written through the bucket that registers it; a key no
/// bucket registers is kept in PlayerPrefs under its own name. The buckets load when the manager
/// wakes, so a restarted game reads back what was saved.
/// </summary>
public class SaveDataManager : MonoSingleton<SaveDataManager>
{
    private Dictionary<string, BucketBase> m_keyBuckets;

    protected override void Init()
    {
        m_keyBuckets = new Dictionary<string, BucketBase>();
        BucketBase[] buckets = { new BucketGameplay(), new BucketOfflineEarnings(), new BucketProgress(), new BucketUpgradeSystem() };
        foreach (BucketBase bucket in buckets)
        {
            bucket.AddKeys(m_keyBuckets);
            bucket.Load();
        }
    }

    public static string GetString(string key, string defaultValue)
    {
        BucketBase bucket;
        if (Instance.m_keyBuckets.TryGetValue(key, out bucket))
        {
            return bucket.Get(key, defaultValue);
        }
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        BucketBase bucket;
        if (Instance.m_keyBuckets.TryGetValue(key, out bucket))
        {
            bucket.Set(key, value);
        }
        else
        {
            PlayerPrefs.SetString(key, value);
        }
    }

    public static int GetInt(string key, int defaultValue)
    {
        return int.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
    }

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static long GetLong(string key, long defaultValue)
    {
        return long.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
    }

    public static void SetLong(string key, long value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        return bool.Parse(GetString(key, defaultValue.ToString()));
    }

    public static void SetBool(string key, bool value)
    {
        SetString(key, value.ToString());
    }
}
