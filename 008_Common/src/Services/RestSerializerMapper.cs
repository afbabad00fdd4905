using RestSharp.Portable;
using System.Threading.Tasks;

namespace Common.Services
{
    /// <summary>
    /// An interface that defines a mapper to map the most appropriate <see cref="ISerializer" /> for an object.
    /// </summary>
    public interface IRestSerializerMapper
    {
        /// <summary>
        /// Fetches an <see cref="ISerializer"/> for a given object
        /// </summary>
        /// <param name="obj">The object</param>
        Task<ISerializer> GetSerializerAsync(object obj);
    }

    /// <summary>
    /// An interface that defines a mapper to map the most appropriate <see cref="IRestServiceDeserializer" /> set for an object.
    /// </summary>
    public interface IRestDeSerializerMapper
    {
        /// <summary>
        /// Fetches the collection of <see cref="IRestServiceDeserializer"/> objects to use
        /// </summary>
        /// <param name="obj">The object</param>
        Task<System.Collections.Generic.IEnumerable<IRestServiceDeserializer>> GetDeSerializersAsync(object obj);
    }
}
