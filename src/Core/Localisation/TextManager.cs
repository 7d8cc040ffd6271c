using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Core.Localisation
{
    /// <summary>
    /// The game's strings, read once from the strings file in Resources; an unknown key reads as
    /// itself.
    /// </summary>
    public static class TextManager
    {
        private const string STRINGS_PATH = "Strings";

        private static Dictionary<string, string> m_strings;

        public static string Get(string key)
        {
            if (m_strings == null)
            {
                m_strings = JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.Load<TextAsset>(STRINGS_PATH).text);
            }
            string text;
            return m_strings.TryGetValue(key, out text) ? text : key;
        }
    }
}
