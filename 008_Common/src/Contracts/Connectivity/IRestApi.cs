using System;
using System.Threading.Tasks;
using System.Net.Http;

using RestSharp.Portable;

using Newtonsoft.Json;
using Common.Services;
using Common.Contracts.Sync;
using Microsoft.Extensions.DependencyInjection;

namespace Common.Contracts.Connectivity
{
    /// <summary>
    /// An interface that defines a restapi
    /// </summary>
    public interface IRestApi
    {
        /// <summary>
        /// The name given to the rest api
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The main base uri that is going to be used for this rest api
        /// </summary>
        Uri BaseUri { get; }

        /// <summary>
        /// An indicator if the api is online ar not
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// An object containing the api configuration
        /// </summary>
        RestApiConfiguration Configuration { get; }

        /// <summary>
        /// Resolves an <see cref="Services.RestOperation" /> for a given object 
        /// </summary>
        /// <param name="obj">The object to query</param>
        Task<RestOperation> ResolveOperationAsync(object obj);
    }
}
