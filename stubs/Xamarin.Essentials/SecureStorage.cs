// Stand-in for Xamarin.Essentials' SecureStorage, which throws off a device: the device's key
// store is held in the memory of the process.
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly ConcurrentDictionary<string, string> Values = new ConcurrentDictionary<string, string>();

        public static Task<string> GetAsync(string key) => Task.FromResult(Values.TryGetValue(key, out var value) ? value : null);

        public static Task SetAsync(string key, string value)
        {
            Values[key] = value;
            return Task.CompletedTask;
        }
    }
}
