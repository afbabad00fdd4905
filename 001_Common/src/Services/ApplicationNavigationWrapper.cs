/*
 * Implements INavigation by forwarding every member to the Navigation of the application's current
 * MainPage. The page is looked up on each call, so replacing MainPage redirects later pushes, pops
 * and stack reads to the new page without recreating the wrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Common.Services
{
    public class ApplicationNavigationWrapper : INavigation
    {
        private Application _application;

        public ApplicationNavigationWrapper(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// Evaluated on every access rather than cached; a null MainPage makes each member throw
        /// NullReferenceException.
        /// </summary>
        private INavigation ViewNavigation => _application.MainPage.Navigation;

        /// <summary>
        /// Both stack properties return the lists of whichever MainPage is current at the time of
        /// the read.
        /// </summary>
        public IReadOnlyList<Page> ModalStack => ViewNavigation.ModalStack;

        public IReadOnlyList<Page> NavigationStack => ViewNavigation.NavigationStack;

        public void InsertPageBefore(Page page, Page before)
        {
            ViewNavigation.InsertPageBefore(page, before);
        }

        public Task<Page> PopAsync()
        {
            return ViewNavigation.PopAsync();
        }

        public Task<Page> PopAsync(bool animated)
        {
            return ViewNavigation.PopAsync(animated);
        }

        public Task<Page> PopModalAsync()
        {
            return ViewNavigation.PopModalAsync();
        }

        public Task<Page> PopModalAsync(bool animated)
        {
            return ViewNavigation.PopModalAsync(animated);
        }

        public Task PopToRootAsync()
        {
            return ViewNavigation.PopToRootAsync();
        }

        public Task PopToRootAsync(bool animated)
        {
            return ViewNavigation.PopToRootAsync(animated);
        }

        /// <summary>
        /// Overloads without an animated flag use the wrapped navigation's own default.
        /// </summary>
        public Task PushAsync(Page page)
        {
           return ViewNavigation.PushAsync(page);
        }

        public Task PushAsync(Page page, bool animated)
        {
            return ViewNavigation.PushAsync(page, animated);
        }

        public Task PushModalAsync(Page page)
        {
            return ViewNavigation.PushModalAsync(page);
        }

        public Task PushModalAsync(Page page, bool animated)
        {
            return ViewNavigation.PushModalAsync(page, animated);
        }

        public void RemovePage(Page page)
        {
            ViewNavigation.RemovePage(page);
        }
    }
}
