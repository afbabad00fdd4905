using Microsoft.Extensions.Caching.Distributed;

namespace Common.Caching
{
    public interface IDistributedCacheService
    {
    }

    /// <summary>
    /// Holds the registered IDistributedCache for the services that AddDistributedCache sets up.
    /// </summary>
    public class DistributedCacheService : IDistributedCacheService
    {
        private readonly IDistributedCache _cache;

        public DistributedCacheService(IDistributedCache cache)
        {
            _cache = cache;
        }
    }
}
