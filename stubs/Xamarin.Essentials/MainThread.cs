// Stand-in for Xamarin.Essentials' MainThread, which throws off a device: a console host has no
// UI thread, so every thread counts as the main one and work runs where it is asked for.
namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static bool IsMainThread => true;
    }
}
