/*
 * Holds the JSON settings that documents use when they serialize items. The getter returns the
 * assigned settings, or, when none are assigned, a new instance that raises an error on reference
 * loops.
 */
using Newtonsoft.Json;

namespace Common.Services
{
    public static class SqliteRepositorySettings
    {
        /// <summary>
        /// Gets or sets the serializer settings to pass to 
        /// <see cref="JsonConvert.SerializeObject(object, JsonSerializerSettings)"/> and
        /// <see cref="JsonConvert.DeserializeObject(string, JsonSerializerSettings)"/>.
        /// </summary>
        public static JsonSerializerSettings SerializerSettings
        {
            get
            {
                if(_serializerSettings != null) return _serializerSettings;

                // A new default is built on every read and not stored, so changes made to the
                // returned object are lost.
                return new JsonSerializerSettings()
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Error,
                };
            }
            // Assigning null brings back the default.
            set { _serializerSettings = value; }
        }

        /// <summary>
        /// Gets or sets the settings for the <see cref="SerializerSettings"/>.
        /// </summary>
        /// <seealso cref="SerializerSettings"/>
        private static JsonSerializerSettings _serializerSettings;
    }
}
