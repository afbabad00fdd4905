/*
 * Reports messages through Acr.UserDialogs: errors as an alert, information as a default toast,
 * and warnings and successes as toasts coloured dark orange and green.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Common.Services;
using Color = Xamarin.Forms.Color;

namespace Common.Xamarin.Services
{
  public class Toaster : IToaster
  {
    public Task ErrorAsync(string message)
    {
      // The returned task is already complete, so callers do not wait for the alert to be
      // dismissed.
      UserDialogs.Instance.Alert(message);
      return Task.FromResult(0);
    }

    public Task InformationAsync(string message)
    {
      UserDialogs.Instance.Toast(message);
      return Task.FromResult(0);
    }

    public Task WarningAsync(string message)
    {
      UserDialogs.Instance.Toast(new ToastConfig(message) {BackgroundColor = Color.DarkOrange});
      return Task.FromResult(0);
    }

    public Task SuccessAsync(string message)
    {
      UserDialogs.Instance.Toast(new ToastConfig(message) {BackgroundColor = Color.Green});
      return Task.FromResult(0);
    }
  }
}
