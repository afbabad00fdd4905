/*
 * Shows an alert dialog on the current view and hands back the user's answer. All three entry
 * points follow the same path: they read the view from the accessor and stop early when there is
 * none, returning false where a bool is expected. Otherwise they marshal DisplayAlert onto the
 * main thread through Common.Forms.Device and await it. The query and the bool-returning command
 * show both Accept and Cancel buttons and return the dialog's bool result, while the plain command
 * shows a single button with the Cancel text.
 */
using Common.Commands;
using Common.Contracts.UI.Queries;
using Common.Forms;
using Common.Queries;
using Common.Services;
using System.Threading.Tasks;

namespace Common.Handlers.UI.Queries
{
    public class AlertMessageQueryHandler : IQueryHandlerAsync<AlertMessageQuery, bool>, ICommandHandlerAsync<AlertMessageQuery, bool>, ICommandHandlerAsync<AlertMessageQuery>
    {
        private readonly IViewAccessor _viewAccessor;

        public AlertMessageQueryHandler(IViewAccessor viewAccessor)
        {
            _viewAccessor = viewAccessor;
        }

        public async Task<bool> HandleAsync(AlertMessageQuery query)
        {
            // The null-conditional means a missing accessor is treated the same as a missing view,
            // so the result is false rather than an exception.
            var view = _viewAccessor?.View;

            if (view == null)
            {
                return false;
            }

            return await Device.BeginInvokeOnMainThreadAsync(async () =>
            {
                return await view.DisplayAlert(query.Title, query.Message, query.Accept, query.Cancel);
            });
        }

        /// <summary>
        /// Accept is ignored here, because the dialog has only the Cancel button and no answer is
        /// returned.
        /// </summary>
        public async Task ExecuteAsync(AlertMessageQuery command)
        {
            var view = _viewAccessor?.View;

            if (view == null)
            {
                return;
            }

            await Device.BeginInvokeOnMainThreadAsync(async () =>
            {
                await view.DisplayAlert(command.Title, command.Message, command.Cancel);
            });
        }

        /// <summary>
        /// This is an explicit implementation, so callers must go through the bool command
        /// interface to reach it; it behaves the same as HandleAsync.
        /// </summary>
        async Task<bool> ICommandHandlerAsync<AlertMessageQuery, bool>.ExecuteAsync(AlertMessageQuery command)
        {
            var view = _viewAccessor?.View;

            if (view == null)
            {
                return false;
            }

            return await Device.BeginInvokeOnMainThreadAsync(async () =>
            {
                return await view.DisplayAlert(command.Title, command.Message, command.Accept, command.Cancel);
            });
        }
    }
}
