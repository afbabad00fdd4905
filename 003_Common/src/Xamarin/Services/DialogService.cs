/*
 * Shows and hides the Acr.UserDialogs loading overlay, marshalling each call onto the UI thread
 * and returning at once without waiting for it to appear.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Common.Services;
using Common.Forms;

namespace Common.Xamarin.Services
{
  public class DialogService : IDialogService
  {
    public Task ShowLoadingAsync(string text = null, bool mask = false)
    {
      Device.BeginInvokeOnMainThread(() =>
        UserDialogs.Instance.ShowLoading(text, mask ? MaskType.Clear : MaskType.None));
      return Task.FromResult(0);
    }

    public Task HideLoadingAsync()
    {
      Device.BeginInvokeOnMainThread(() =>
        UserDialogs.Instance.HideLoading());
      return Task.FromResult(0);
    }
  }
}
