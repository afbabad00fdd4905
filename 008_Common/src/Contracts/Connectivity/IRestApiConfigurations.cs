using Common.Contracts.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


using RestSharp.Portable;
using RestSharp.Portable.Deserializers;
using RestSharp.Portable.HttpClient;
using RestSharp.Portable.Serializers;
using Common.Services;

namespace Common.Contracts.Connectivity
{
    /// <summary>
    /// An api configuration interface that configures the <see cref="Services.IRestOperationPartMapper" />
    /// </summary>
    public interface IResourceMapRestApiConfiguration
    {
        /// <summary>
        /// Maps each type to the mapper that works out its operation part. A dictionary allows only
        /// one mapper per type.
        /// </summary>
        Dictionary<Type, IRestOperationPartMapper> ResourceMap { get; }
    }
    /// <summary>
    /// Defines the online api state calculation strategy.
    /// </summary>
    public enum OfflineRestApiBehaviour
    {
        /// <summary>
        /// Attempt to use the api as if its online first.
        /// </summary>
        OnlineFirst,
        /// <summary>
        /// Attempt to use the api as if its offline first.
        /// </summary>
        OfflineFirst,
    }
    /// <summary>
    /// An interface that defines the configuration for the rest api to be able to adept to being offline and
    /// know which calculation it needs to make for it.
    /// </summary>
    public interface IOfflineRestApiConfiguration
    {
        /// <summary>
        /// The calculation strategy
        /// </summary>
        OfflineRestApiBehaviour Behaviour { get; }
        /// <summary>
        /// A list of types that need to require the api to be offline to be attempted.
        /// </summary>
        List<Type> RequireOfflineTypes { get; }
        /// <summary>
        /// A list of types that need to require the api to be online to be attempted.
        /// </summary>
        List<Type> RequireOnlineTypes { get; }
        /// <summary>
        /// A factory method that retrieves a list of schedules for the api to follow when scheduled syncing.
        /// </summary>
        Func<SyncCommand, Task<RestApiOfflineSchedule[]>> OfflineScheduleFactory { get; }
    }
    /// <summary>
    /// An interface that defines the configuration for the rest api to be able to configure its is-online state calculation
    /// strategy.
    /// </summary>
    public interface IIsOnlinePollingRestApiConfiguration
    {
        /// <summary>
        /// A complete set of configurations for how the api calculates if its online and what its configured to poll with.
        /// </summary>
        RestApiIsOnlineConfiguration IsOnline { get; }
    }
}
