using RestSharp.Portable;
using RestSharp.Portable.Deserializers;
using RestSharp.Portable.Serializers;
using System;
using System.Threading.Tasks;

namespace Common.Services
{
    /// <summary>
    /// A rest service interface that exposes the minimum operations to send rest requests using strings
    /// </summary>
    public interface IRestService
    {
        /// <summary>
        /// Performs a http rest request
        /// </summary>
        /// <param name="method">The http method use to invoke the request (GET,POST,PUT,DELETE)</param>
        /// <param name="uri">The uri referencing the resource</param>
        /// <param name="body">The content of the request</param>
        /// <returns>Throws an exception if the result isnt 200, otherwise a representation of a json api message</returns>
        Task<TResponse> RequestAsync<TResponse>(string method, Uri uri, object body = null) where TResponse : class, new();
    }
}
