/*
 * Performs one back step on the main thread, trying each option in a fixed order. First the page
 * gets the back press; if it reports that it handled it, nothing else happens. Next any open popup
 * is popped, which ends the step. With no CurrentPage it then pops the top modal, or the
 * navigation stack, or falls back to Shell's root, or finally asks whether to exit. With a
 * CurrentPage it pops whichever stacks contain that page.
 */
using Common.Commands;
using Common.Contracts.UI;
using Common.Contracts.UI.Commands;
using Common.Contracts.UI.Queries;
using Common.Forms;
using Common.Queries;
using Common.Services;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Common.Forms.Device;

namespace Common.Handlers.UI.Commands
{
    public class NavigationBackCommandHandler : ICommandHandlerAsync<NavigateBackCommand>
    {
        private readonly IApplicationRoot _applicationRoot;
        private readonly IViewAccessor _viewAccessor;
        private readonly IQueryDispatcher _queryDispatcher;

        public NavigationBackCommandHandler(IApplicationRoot applicationRoot, IQueryDispatcher queryDispatcher, IViewAccessor viewAccessor)
        {
            _applicationRoot = applicationRoot;
            _queryDispatcher = queryDispatcher;
            _viewAccessor = viewAccessor;
        }

        private async Task Navigate(NavigateBackCommand command)
        {
            var navigation = _applicationRoot.MainPage.Navigation;

            // SendBackButtonPressed returns true when the page's own back handling consumed the
            // press, which ends the back step here.
            if ((command.CurrentPage ?? _viewAccessor.View).SendBackButtonPressed())
            {
                return;
            }

            // An open popup is the one level this back step closes.
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                return;
            }

            if (command.CurrentPage == null)
            {
                if (navigation.ModalStack.Any())
                {
                    // When the last modal is about to close, the page left on top of the
                    // navigation stack is told it is appearing again, if it implements IView; the
                    // handler is attached before the pop so it fires on that pop, and detaches
                    // itself so a modal page shown again does not send it twice.
                    if (navigation.ModalStack.Count == 1)
                    {
                        var modal = navigation.ModalStack.LastOrDefault();
                        void OnDisappearing(object o, System.EventArgs s)
                        {
                            modal.Disappearing -= OnDisappearing;
                            (navigation.NavigationStack.LastOrDefault() as ViewModels.IView)?.SendAppearing();
                        }
                        modal.Disappearing += OnDisappearing;
                    }

                    await navigation.PopModalAsync(true);
                }
                else if (navigation.NavigationStack.Count > 1)
                {
                    await navigation.PopAsync();
                }
                else
                {
                    // In a Shell app that is not already at the root route, going back from the
                    // root of the stack navigates to the root route.
                    if (Shell.Current != null &&
                        !object.Equals(Shell.Current?.CurrentState?.Location?.OriginalString, NavigationCommand.Root))
                    {
                        await Shell.Current.GoToAsync(NavigationCommand.Root);
                    }
                    else if (navigation.ModalStack.Count == 0 && navigation.NavigationStack.Count == 0 ||
                        (navigation.NavigationStack.Count == 1 && navigation.NavigationStack[0] == null))
                    {
                        // The exit question is only asked when both stacks are empty or the only
                        // navigation entry is null.
                        var exit = await _queryDispatcher.DispatchAsync<AlertMessageQuery, bool>(new AlertMessageQuery()
                        {
                            Title = "Exit ?",
                            Message = "Would you like to exit?",
                            Cancel = "No",
                            Accept = "Yes"
                        });

                        if (exit)
                        {
                            System.Diagnostics.Process.GetCurrentProcess().CloseMainWindow();
                        }
                        else
                        {
                            // A "No" answer leaves every stack as it is.
                            return;
                        }
                    }
                }
            }
            else
            {
                // Each stacked NavigationPage is compared by the page it currently shows, so a
                // CurrentPage wrapped in a modal NavigationPage still matches.
                if (navigation.ModalStack.Select(x => (x as NavigationPage)?.CurrentPage ?? x).Contains(command.CurrentPage))
                {
                    await navigation.PopModalAsync(true);
                }

                // This check runs even after a modal pop, so a page found in both stacks causes
                // two pops.
                if (navigation.NavigationStack.Select(x => (x as NavigationPage)?.CurrentPage ?? x).Contains(command.CurrentPage))
                {
                    await navigation.PopAsync(true);
                }
            }
        }

        public Task ExecuteAsync(NavigateBackCommand command) => BeginInvokeOnMainThreadAsync(() => Navigate(command));
    }
}
