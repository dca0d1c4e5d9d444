using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JsonFx.Json;
using Elravan.Log;

namespace Elravan.Configuration
{
    /// <summary>
    /// A settings object filled from JSON: AppendConfig sets each property whose [JsonName] is a
    /// key of the data (the later data wins) and then runs ApplyData. Keys no property names are
    /// skipped.
    /// </summary>
    public abstract class ConfigBase<T> where T : ConfigBase<T>
    {
        public void AppendConfig(string json)
        {
            AppendConfig(JsonReader.Deserialize<Dictionary<string, object>>(json));
        }

        public void AppendConfig(Dictionary<string, object> data)
        {
            if (data == null)
                return;

            var properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (var pair in data)
            {
                var property = properties.FirstOrDefault(p => p.GetCustomAttributes(typeof(JsonNameAttribute), true)
                    .Cast<JsonNameAttribute>().Any(a => a.Name == pair.Key));
                if (property == null || !property.CanWrite)
                    continue;

                try
                {
                    property.SetValue(this, JsonReader.CoerceType(property.PropertyType, pair.Value), null);
                }
                catch (System.Exception e)
                {
                    Tracer.LogError("Config value " + pair.Key + " is not a " + property.PropertyType.Name + ": " + e.Message);
                }
            }

            ApplyData();
        }

        /// <summary>
        /// Works out the values that depend on the loaded ones.
        /// </summary>
        protected abstract void ApplyData();
    }
}
