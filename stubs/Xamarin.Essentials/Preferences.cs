// Stand-in for Xamarin.Essentials' Preferences, which throws off a device: the device's shared
// preferences are held in the memory of the process, one set a shared name.
using System.Collections.Concurrent;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly ConcurrentDictionary<string, string> Values = new ConcurrentDictionary<string, string>();

        public static string Get(string key, string defaultValue, string sharedName) => Values.TryGetValue(sharedName + "/" + key, out var value) ? value : defaultValue;

        public static void Set(string key, string value, string sharedName) => Values[sharedName + "/" + key] = value;
    }
}
