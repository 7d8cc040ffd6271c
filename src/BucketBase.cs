using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A storage group: registers its keys with SaveDataManager and keeps their values together as one
/// PlayerPrefs value under its bucket key.
/// </summary>
public abstract class BucketBase
{
    private Dictionary<string, string> m_values = new Dictionary<string, string>();

    public virtual void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
    }

    public abstract string GetBucketKey();

    public void Load()
    {
        string saved = PlayerPrefs.GetString(GetBucketKey(), null);
        if (saved != null)
        {
            m_values = JsonConvert.DeserializeObject<Dictionary<string, string>>(saved);
        }
    }

    public string Get(string key, string defaultValue)
    {
        string value;
        return m_values.TryGetValue(key, out value) ? value : defaultValue;
    }

    public void Set(string key, string value)
    {
        m_values[key] = value;
        PlayerPrefs.SetString(GetBucketKey(), JsonConvert.SerializeObject(m_values));
    }
}
