// Stand-in for FFImageLoading.Forms (no registry serves it), an image view with a device-side
// cache: here a plain Xamarin.Forms Image, which loads its Source without caching.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}
