// Stand-in for the maker's SDK (EvrarioObjects.GameSettings): settings objects filled from JSON.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace EvrarioObjects
{
    /// <summary>
    /// A settings object whose fields are filled from JSON by the keys its AddMappings registers.
    /// Nested settings objects and arrays are filled the same way; a key the JSON leaves out keeps
    /// the field's own default.
    /// </summary>
    [Serializable]
    public class GameSettings
    {
        private readonly Dictionary<string, FieldInfo> m_mappings = new Dictionary<string, FieldInfo>();

        protected virtual void AddMappings()
        {
        }

        /// <summary>
        /// Binds a JSON key to the field the expression reads. Every caller passes false for
        /// isRequired, and the stand-in does not use it.
        /// </summary>
        protected void AddMapping<T>(string key, Expression<Func<T>> field, bool isRequired)
        {
            m_mappings[key] = (FieldInfo)((MemberExpression)field.Body).Member;
        }

        public void Load(string json)
        {
            Load(JObject.Parse(json));
        }

        private void Load(JObject json)
        {
            m_mappings.Clear();
            AddMappings();
            foreach (KeyValuePair<string, FieldInfo> mapping in m_mappings)
            {
                JToken token;
                if (json.TryGetValue(mapping.Key, out token))
                {
                    mapping.Value.SetValue(this, Convert(token, mapping.Value.FieldType));
                }
            }
        }

        private static object Convert(JToken token, Type type)
        {
            if (typeof(GameSettings).IsAssignableFrom(type))
            {
                GameSettings settings = (GameSettings)Activator.CreateInstance(type);
                settings.Load((JObject)token);
                return settings;
            }
            if (type.IsArray)
            {
                JArray items = (JArray)token;
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(Convert(items[i], type.GetElementType()), i);
                }
                return array;
            }
            return token.ToObject(type);
        }
    }
}
