namespace Common.Services
{
    /// <summary>
    /// Defines a service deserializer
    /// </summary>
    public interface IRestServiceDeserializer : RestSharp.Portable.IDeserializer
    {
        /// <summary>
        /// The content-types the implementation can deserialize to
        /// </summary>
        string[] ContentTypes { get; }
    }
}
