// Stand-in for Acr.UserDialogs (no registry serves it), the dialogs of the device: there is no
// screen, so each alert and toast is kept in the order shown, and the loading overlay is a flag.
using System.Collections.Generic;
using System.Drawing;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        None,
        Clear
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; }
        public Color? BackgroundColor { get; set; }
    }

    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        public List<string> Alerts { get; } = new List<string>();
        public List<ToastConfig> Toasts { get; } = new List<ToastConfig>();
        public string LoadingText { get; private set; }
        public bool IsLoading { get; private set; }

        public void Alert(string message) => Alerts.Add(message);
        public void Toast(string message) => Toast(new ToastConfig(message));
        public void Toast(ToastConfig config) => Toasts.Add(config);

        public void ShowLoading(string title, MaskType? maskType)
        {
            LoadingText = title;
            IsLoading = true;
        }

        public void HideLoading() => IsLoading = false;
    }
}
