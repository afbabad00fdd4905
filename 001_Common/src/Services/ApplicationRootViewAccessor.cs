/*
 * Resolves the topmost page of the application root for callers that need a page to act on.
 */
using System.Linq;
using Common.Contracts.UI;
using Xamarin.Forms;

namespace Common.Services
{
    public class ApplicationRootViewAccessor : IViewAccessor
    {
        private readonly IApplicationRoot _applicationRoot;

        public ApplicationRootViewAccessor(IApplicationRoot applicationRoot)
        {
            _applicationRoot = applicationRoot;
        }

        public Page View
        {
            get
            {
                // Precedence: the last modal page, then the last page in the navigation stack,
                // then MainPage itself when both stacks are empty.
                return _applicationRoot.MainPage.Navigation.ModalStack.LastOrDefault()
                ?? _applicationRoot.MainPage.Navigation.NavigationStack.LastOrDefault()
                ?? _applicationRoot.MainPage;
            }
        }
    }
}
