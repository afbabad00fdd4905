/*
 * Stores each value as a JSON string in Xamarin.Essentials Preferences under the shared name
 * "kvs".
 */
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Common.Storage
{
    public class PreferencesKeyValueStorage : IKeyValueStorage
    {
        public T GetValue<T>(string key, T defaultValue = default(T))
        {
            var value = Preferences.Get(key, null, "kvs");
            // Only a missing key yields defaultValue; a stored JSON null deserializes to
            // default(T).
            if(value == null)
                return defaultValue;
           return JsonConvert.DeserializeObject<T>(value);
        }

        public void SetValue<T>(string key, T value)
        {
            // Reference loops are skipped rather than causing serialization to throw.
            var serialized = JsonConvert.SerializeObject(value, new JsonSerializerSettings{ ReferenceLoopHandling = ReferenceLoopHandling.Ignore});
           Preferences.Set(key, serialized, "kvs");
        }
    }
}
