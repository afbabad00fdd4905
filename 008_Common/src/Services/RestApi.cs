using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Contracts.Connectivity;
using RestSharp.Portable;

namespace Common.Services
{
    /// <summary>
    /// Base of a REST API: the derived class fills the resource map once, on first use, and each
    /// mapped object resolves to a method and an address under BaseUri.
    /// </summary>
    public abstract class RestApi : IRestApi, IRestAuthenticatorMapper
    {
        private RestApiConfiguration _configuration;

        public abstract string Name { get; }
        public abstract Uri BaseUri { get; }
        public abstract bool IsOnline { get; }

        public virtual RestApiConfiguration Configuration
        {
            get
            {
                if (_configuration == null)
                {
                    var configuration = new RestApiConfiguration();
                    CreateResourceMapAsync(configuration.ResourceMap).GetAwaiter().GetResult();
                    _configuration = configuration;
                }
                return _configuration;
            }
        }

        /// <summary>
        /// Authenticates the requests of the objects this API maps; register the API as an
        /// IRestAuthenticatorMapper too for the RestService to use it.
        /// </summary>
        public IAuthenticator Authenticator { get; set; }

        public Task<IAuthenticator> GetAuthenticatorAsync(object obj) =>
            Task.FromResult(obj != null && Configuration.ResourceMap.ContainsKey(obj as Type ?? obj.GetType()) ? Authenticator : null);

        protected abstract Task CreateResourceMapAsync(IDictionary<Type, IRestOperationPartMapper> map);

        public virtual async Task<RestOperation> ResolveOperationAsync(object obj)
        {
            if (obj == null || !Configuration.ResourceMap.TryGetValue(obj.GetType(), out var mapper))
                return null;
            var part = await mapper.GetOperationPartAsync(obj);
            return part == null ? null : new RestOperation { Method = part.Method, Path = new Uri(BaseUri, part.Path) };
        }
    }

    /// <summary>
    /// Works out the operation part of one mapped type from the object itself.
    /// </summary>
    public class RestOperationPartMapper<T> : IRestOperationPartMapper
    {
        private readonly string _method;
        private readonly Func<T, string> _path;

        public RestOperationPartMapper(string method, Func<T, string> path)
        {
            _method = method;
            _path = path;
        }

        public RestOperationPart GetOperationPart(object item) => new RestOperationPart { Method = _method, Path = _path((T)item) };

        public Task<RestOperationPart> GetOperationPartAsync(object item) => Task.FromResult(GetOperationPart(item));
    }

    public static class RestResourceMapExtensions
    {
        /// <summary>
        /// The create command is POSTed, the update command PUT and the query sent as a GET, all
        /// to the one route; TModel is what the route serves.
        /// </summary>
        public static IDictionary<Type, IRestOperationPartMapper> MapCreateUpdateQuery<TCreate, TUpdate, TQuery, TModel>(this IDictionary<Type, IRestOperationPartMapper> map, string route) =>
            map.Map<TCreate>("POST", x => route).Map<TUpdate>("PUT", x => route).Map<TQuery>("GET", x => route);

        public static IDictionary<Type, IRestOperationPartMapper> MapGet<T>(this IDictionary<Type, IRestOperationPartMapper> map, Func<T, string> path) => map.Map("GET", path);

        public static IDictionary<Type, IRestOperationPartMapper> MapPost<T>(this IDictionary<Type, IRestOperationPartMapper> map, Func<T, string> path) => map.Map("POST", path);

        public static IDictionary<Type, IRestOperationPartMapper> MapDelete<T>(this IDictionary<Type, IRestOperationPartMapper> map, Func<T, string> path) => map.Map("DELETE", path);

        private static IDictionary<Type, IRestOperationPartMapper> Map<T>(this IDictionary<Type, IRestOperationPartMapper> map, string method, Func<T, string> path)
        {
            map[typeof(T)] = new RestOperationPartMapper<T>(method, path);
            return map;
        }
    }
}
