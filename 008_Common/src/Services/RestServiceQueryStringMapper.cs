using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Services
{
    /// <summary>
    /// An interface that defines a mapper to map the most appropriate <see cref="IRestServiceQueryStringSerializer" /> for an object.
    /// </summary>
    public interface IRestQueryStringSerializerMapper
    {
        /// <summary>
        /// Fetches the <see cref="IRestServiceQueryStringSerializer"/> based on the supplied object
        /// </summary>
        /// <param name="obj">The query object</param>
        Task<IRestServiceQueryStringSerializer> GetQueryStringSerializer(object obj);
    }

    /// <summary>
    /// Defines a serializer that turns a query object into query string items
    /// </summary>
    public interface IRestServiceQueryStringSerializer
    {
        /// <summary>
        /// Serializes the query string of the supplied object
        /// </summary>
        /// <param name="query">The query object</param>
        /// <returns>An IEnumerable of type <see cref="QueryStringItem"/></returns>
        IEnumerable<QueryStringItem> SerializeQueryString(object query);
    }
}
