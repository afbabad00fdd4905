/*
 * Navigates forward on the main thread, either by Shell route or by page type. When the main page
 * is a MasterDetailPage, its Detail's navigation is used. A non-blank Route is sent to Shell with
 * the parameters appended as a query string, and an exception is thrown when no Shell exists.
 * Otherwise the target page is skipped if it is already current, popped back to if it is the
 * parent, created if needed, and pushed. The page it replaced is removed when RecordHistory is
 * false.
 */
using Common.Commands;
using Common.Contracts.UI;
using Common.Contracts.UI.Commands;
using Common.Forms;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Common.Forms.Device;

namespace Common.Handlers.UI.Commands
{
    public class NavigationCommandHandler : ICommandHandlerAsync<NavigationCommand>
    {
        private readonly IApplicationRoot _applicationRoot;

        public NavigationCommandHandler(IApplicationRoot applicationRoot)
        {
            _applicationRoot = applicationRoot;
        }

        private async Task Navigate(NavigationCommand command)
        {
            var navigation = _applicationRoot.MainPage.Navigation;

            if (_applicationRoot.MainPage is MasterDetailPage master)
            {
                navigation = master.Detail.Navigation;
            }

            if(!string.IsNullOrWhiteSpace(command.Route))
            {
                // parameterized
                var parametersPrefix = command.Route.Contains("?") ? "&" : "?";
                var parameters = command.Parameters.Select(s => s.Key + "=" + s.Value.ToString());
                var parametersString = string.Join("&", parameters);

                // in case this is called from another 'root'
                if(command.Route == NavigationCommand.Root)
                {
                    // The local navigation stack is unwound before Shell goes to the root route.
                    await navigation.PopToRootAsync();
                }

                if (Shell.Current != null)
                {
                    await Shell.Current.GoToAsync(command.Route + parametersPrefix + parametersString);
                    return;
                }
                else
                {
                    throw new System.Exception("no shell available");
                }
            }

            var currentPage = navigation.NavigationStack.LastOrDefault();
            // Except drops every entry equal to the current page, so this is the last other page
            // below it.
            var parentPage = navigation.NavigationStack.Except(new[] { currentPage }).LastOrDefault();

            // The comparison uses ViewType, not the type of a supplied ViewInstance.
            if (currentPage != null && currentPage.GetType() == command.ViewType)
            {
                return;
            }

            if (parentPage != null && parentPage.GetType() == command.ViewType)
            {
                await navigation.PopAsync();
                return;
            }

            if (command.ViewInstance == null)
            {
                if (command.ViewType == null)
                {
                    // Having neither an instance nor a type makes the command do nothing.
                    return;
                }

                // The constructor receives the parameter values in dictionary enumeration order,
                // and the keys are ignored.
                command.ViewInstance = (Page)System.Activator.CreateInstance(command.ViewType, command.Parameters.Select(x => x.Value).ToArray());
            }

            var firstPage = navigation.NavigationStack.FirstOrDefault();

            // When the target has the root page's type, the stack is cut back to the root first,
            // which leaves the root with the new page on top of it.
            if (firstPage != null && command.ViewInstance.GetType() == firstPage.GetType())
            {
                await navigation.PopToRootAsync();
            }

            // Removing an existing copy first keeps the same instance from appearing twice in the
            // stack.
            if (navigation.NavigationStack.Contains(command.ViewInstance))
            {
                navigation.RemovePage(command.ViewInstance);
            }

            await navigation.PushAsync(command.ViewInstance);

            // The page that was current before navigation is dropped after the push, so the new
            // page replaces it and Back skips over it; a pop to the root may have dropped it already.
            if (!command.RecordHistory && currentPage != null && navigation.NavigationStack.Contains(currentPage))
            {
                navigation.RemovePage(currentPage);
            }
        }
        public Task ExecuteAsync(NavigationCommand command) => BeginInvokeOnMainThreadAsync(async () => await Navigate(command));
    }
}
