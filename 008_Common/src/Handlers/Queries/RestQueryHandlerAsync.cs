using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Contracts.Connectivity;
using Common.Queries;
using Common.Services;

namespace Common.Handlers.Queries
{
    /// <summary>
    /// Answers a query with what the first REST API that maps it returns.
    /// </summary>
    public class RestQueryHandlerAsync<TQuery, TResult> : IQueryHandlerAsync<TQuery, TResult> where TResult : class, new()
    {
        private readonly IRestService _restService;
        private readonly IEnumerable<IRestApi> _restApis;

        public RestQueryHandlerAsync(IRestService restService, IEnumerable<IRestApi> restApis)
        {
            _restService = restService;
            _restApis = restApis;
        }

        public async Task<TResult> HandleAsync(TQuery query)
        {
            var api = _restApis.FirstOrDefault(x => x.CanHandle(query))
                ?? throw new InvalidOperationException($"No compatible rest api found for {typeof(TQuery).FullName}");
            var operation = await api.ResolveOperationAsync(query)
                ?? throw new InvalidOperationException($"No compatible rest api operation found for {typeof(TQuery).FullName}");
            return await _restService.RequestAsync<TResult>(operation.Method, operation.Path, query);
        }
    }
}
