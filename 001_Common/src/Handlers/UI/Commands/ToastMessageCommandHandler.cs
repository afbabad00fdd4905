/*
 * Shows a toast through IToaster on the main thread, picking the toaster method from the command's
 * Type. A type that matches none of these cases completes without showing anything. The toaster's
 * task is returned through BeginInvokeOnMainThreadAsync, so the command's task finishes when the
 * toast call does and carries any exception it throws.
 */
using Common.Commands;
using Common.Contracts.UI.Commands;
using Common.Services;
using System.Threading.Tasks;
using Common.Forms;
using static Common.Forms.Device;

namespace Common.Handlers.UI.Commands
{
    public class ToastMessageCommandHandler : ICommandHandlerAsync<ToastMessageCommand>
    {
        private readonly IToaster _toaster;
        public ToastMessageCommandHandler(IToaster toaster)
        {
            _toaster = toaster;
        }

        public Task ExecuteAsync(ToastMessageCommand command) => BeginInvokeOnMainThreadAsync(() =>
        {
            return command.Type switch
            {
                ToastMessageCommand.ToastMessageType.Error => _toaster.ErrorAsync(command.Text),
                ToastMessageCommand.ToastMessageType.Information => _toaster.InformationAsync(command.Text),
                ToastMessageCommand.ToastMessageType.Success => _toaster.SuccessAsync(command.Text),
                ToastMessageCommand.ToastMessageType.Warning => _toaster.WarningAsync(command.Text),
                _ => Task.CompletedTask,
            };
        });
    }
}
