using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Contracts.Sync;
using Common.Services;

namespace Common.Contracts.Connectivity
{
    /// <summary>
    /// A REST API's resource map and its offline rules; with no rules set, a mapped command is
    /// sent while the API is online.
    /// </summary>
    public class RestApiConfiguration : IResourceMapRestApiConfiguration, IOfflineRestApiConfiguration
    {
        public Dictionary<Type, IRestOperationPartMapper> ResourceMap { get; } = new Dictionary<Type, IRestOperationPartMapper>();
        public OfflineRestApiBehaviour Behaviour { get; set; }
        public List<Type> RequireOfflineTypes { get; } = new List<Type>();
        public List<Type> RequireOnlineTypes { get; } = new List<Type>();
        public Func<SyncCommand, Task<RestApiOfflineSchedule[]>> OfflineScheduleFactory { get; set; }
    }

    /// <summary>
    /// How an API works out whether it is online; no setting is read yet.
    /// </summary>
    public class RestApiIsOnlineConfiguration
    {
    }

    /// <summary>
    /// One type to download on sync: QueryFactory builds the query from the stored status, the
    /// answer (ReturnType, or its Items when paged) is saved in the repository of RepositoryType.
    /// </summary>
    public class RestApiOfflineSchedule
    {
        public string Name { get; set; }
        public Type RepositoryType { get; set; }
        public Type ReturnType { get; set; }
        public Func<SyncStatus, object> QueryFactory { get; set; }
        public Func<object, object> PostProcess { get; set; }
        public bool AutomaticPaging { get; set; } = true;
        public TimeSpan? Interval { get; set; }
        public Type[] WaitForCommandTypes { get; set; }
    }

    public class RestOperation
    {
        public string Method { get; set; }
        public Uri Path { get; set; }
    }

    public class RestOperationPart
    {
        public string Method { get; set; }
        public string Path { get; set; }
    }

    public static class RestApiExtensions
    {
        public static bool CanHandle(this IRestApi api, object obj) =>
            obj != null && api.Configuration is IResourceMapRestApiConfiguration map && map.ResourceMap.ContainsKey(obj.GetType());

        public static bool RequireOnlineFor(this IRestApi api, object obj) =>
            api.Configuration is IOfflineRestApiConfiguration config && config.RequireOnlineTypes.Any(x => x.IsInstanceOfType(obj));

        public static bool RequireOfflineFor(this IRestApi api, object obj) =>
            api.Configuration is IOfflineRestApiConfiguration config && config.RequireOfflineTypes.Any(x => x.IsInstanceOfType(obj));

        public static async Task<RestApiOfflineSchedule[]> GetOfflineScheduleAsync(this IRestApi api, SyncCommand command) =>
            api.Configuration is IOfflineRestApiConfiguration config && config.OfflineScheduleFactory != null
                ? await config.OfflineScheduleFactory(command) ?? new RestApiOfflineSchedule[0]
                : new RestApiOfflineSchedule[0];
    }
}
