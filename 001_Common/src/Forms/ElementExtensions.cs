/*
 * Walks from the element itself up the Parent chain and returns the first element for which
 * IsA<T>() is true, or null when it reaches the top without a match.
 */
using Xamarin.Forms;

namespace Common.Forms
{
    public static class ElementExtensions
    {
        public static T FindParentOfType<T>(this Element element) where T : Element
        {
            for (Element parent = element; parent != null; parent = parent.Parent)
            {
                if (parent.IsA<T>())
                {
                    return (T)parent;
                }
            }

            // fall-through
            return default(T);
        }
    }
}
