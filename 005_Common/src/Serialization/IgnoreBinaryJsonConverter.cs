using System;
using System.IO;
using Newtonsoft.Json;

namespace Common.Serialization
{
    /// <summary>
    /// Writes byte arrays and streams as null, so binary content stays out of the JSON.
    /// </summary>
    public class IgnoreBinaryJsonConverter : JsonConverter
    {
        public override bool CanRead => false;

        public override bool CanConvert(Type objectType) =>
            objectType == typeof(byte[]) || typeof(Stream).IsAssignableFrom(objectType);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteNull();

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
            throw new NotSupportedException();
    }
}
