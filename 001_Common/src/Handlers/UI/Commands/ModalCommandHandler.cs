/*
 * Presents a page modally on the main thread. A page that is a Rg.Plugins.Popup PopupPage is
 * pushed as a popup, and any other page through PushModalAsync. When the command carries only a
 * view type, the page is created once and kept in a static cache keyed by type and parameters, so
 * later commands with the same key reuse that same page object. The push is skipped when the first
 * page on the modal stack already has the target's type.
 */
using Common.Commands;
using Common.Contracts.UI;
using Common.Contracts.UI.Commands;
using Common.Forms;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Common.Forms.Device;

namespace Common.Handlers.UI.Commands
{
    public class ModalCommandHandler : ICommandHandlerAsync<ModalCommand>
    {
        private readonly IApplicationRoot _applicationRoot;
        /// <summary>
        /// The cache is static, so cached pages are shared by every handler instance and live as
        /// long as the process.
        /// </summary>
        private static readonly IDictionary<string, Page> PageInstances = new Dictionary<string, Page>();

        public ModalCommandHandler(IApplicationRoot applicationRoot)
        {
            _applicationRoot = applicationRoot;
        }

        private async Task Navigate(ModalCommand command)
        {
            var navigation = _applicationRoot.MainPage.Navigation;
            // The key uses ViewType when it is set and otherwise the type of the supplied
            // instance, so equal types with different parameters map to different cache entries.
            var key = new { type = command.ViewType ?? command.ViewInstance.GetType(), parameters = command.Parameters }.ToQueryString();

            if (command.ViewInstance == null)
            {
                if (!PageInstances.ContainsKey(key))
                {
                    PageInstances[key] = (Page)System.Activator.CreateInstance(command.ViewType, command.Parameters);
                }

                command.ViewInstance = PageInstances[key];
            }

            // Only the bottom of the modal stack is compared, and only by type, so a different
            // instance of the same page type is not pushed again.
            if (navigation.ModalStack.FirstOrDefault()?.GetType() == command.ViewInstance.GetType())
            {
                return;
            }

            if (command.ViewInstance is Rg.Plugins.Popup.Pages.PopupPage popupPage)
            {
                await navigation.PushPopupAsync(popupPage, true);
            }
            else
            {
                await navigation.PushModalAsync(command.ViewInstance, true);
            }
        }

        public Task ExecuteAsync(ModalCommand command) => BeginInvokeOnMainThreadAsync(() => Navigate(command));
    }
}
