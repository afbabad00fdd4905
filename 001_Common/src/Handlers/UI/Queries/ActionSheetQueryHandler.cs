/*
 * Handles ActionSheetQuery by showing an action sheet on the page supplied by IViewAccessor.
 */
using Common.Contracts.UI.Queries;
using Common.Forms;
using Common.Queries;
using Common.Services;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Handlers.UI.Queries
{
    public class ActionSheetQueryHandler : IQueryHandlerAsync<ActionSheetQuery, string>
    {
        private readonly IViewAccessor _viewAccessor;

        public ActionSheetQueryHandler(IViewAccessor viewAccessor)
        {
            _viewAccessor = viewAccessor;
        }

        public async Task<string> HandleAsync(ActionSheetQuery query)
        {
            // Runs on the main thread and resolves to the DisplayActionSheet result, the text of
            // the chosen button; Actions must be non-null for ToArray.
            return await Device.BeginInvokeOnMainThreadAsync(async ()=> await _viewAccessor.View.DisplayActionSheet(query.Title, query.CancelAction, query.DestructAction, query.Actions.ToArray()));
        }
    }
}
