// Stand-in for RestSharp.Portable's JSON serializer and deserializer (not served by any
// registry), done with Newtonsoft.Json.
using System.Text;
using Newtonsoft.Json;

namespace RestSharp.Portable.Serializers
{
    public class JsonSerializer : ISerializer
    {
        public string ContentType { get; set; } = "application/json";

        public virtual byte[] Serialize(object obj) => Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(obj));
    }
}

namespace RestSharp.Portable.Deserializers
{
    public class JsonDeserializer : IDeserializer
    {
        public virtual T Deserialize<T>(IRestResponse response) => JsonConvert.DeserializeObject<T>(response.Content);
    }
}
