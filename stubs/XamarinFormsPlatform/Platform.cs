// Stand-in for the device platform that Xamarin.Forms runs on (it is not rebuilt): the platform
// services and system resources Forms asks for before an Application can be made. There is no
// UI thread or screen, so work runs where it is asked for and nothing is measured or drawn;
// pages appear and disappear as they are shown and hidden, and alerts and action sheets are
// answered with the choice set in Dialogs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs.XamarinFormsPlatform
{
    public static class ConsolePlatform
    {
        /// <summary>
        /// Gives Forms the stand-in services and the calling thread the main thread's
        /// synchronization context; call once before making the Application.
        /// </summary>
        public static void Init()
        {
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(Dialogs.Shown, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(Dialogs.Shown, Page.ActionSheetSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(Dialogs.Shown, Page.AlertSignalName, (page, alert) =>
            {
                Dialogs.Shown.Add(alert.Title + ": " + alert.Message);
                alert.SetResult(Dialogs.AlertAnswer);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Dialogs.Shown, Page.ActionSheetSignalName, (page, sheet) =>
            {
                Dialogs.Shown.Add(sheet.Title);
                sheet.SetResult(Dialogs.ActionSheetAnswer);
            });
        }

        /// <summary>
        /// Shows the application: each element under it counts as drawn, as a renderer would mark
        /// it, so pages may show their alerts; the page on show gets Appearing, and Disappearing
        /// when a navigation or modal push or pop hides it.
        /// </summary>
        public static void LoadApplication(Application application)
        {
            Page shown = null;
            void Show()
            {
                var page = application.MainPage?.Navigation.ModalStack.LastOrDefault() ?? application.MainPage;
                while (page is IPageContainer<Page> container && container.CurrentPage != null)
                    page = container.CurrentPage;
                if (page == shown) return;
                shown?.SendDisappearing();
                shown = page;
                page?.SendAppearing();
            }
            void Enable(Element element)
            {
                if (element is VisualElement visual)
                    visual.IsPlatformEnabled = true;
                if (element is NavigationPage navigation)
                {
                    navigation.Pushed += (sender, e) => Show();
                    navigation.Popped += (sender, e) => Show();
                    navigation.PoppedToRoot += (sender, e) => Show();
                }
            }

            foreach (var element in application.Descendants())
                Enable(element);
            application.DescendantAdded += (sender, e) => Enable(e.Element);
            application.ModalPushed += (sender, e) => Show();
            application.ModalPopped += (sender, e) => Show();
            Show();
        }
    }

    /// <summary>
    /// The main thread's synchronization context: what is posted to it runs on the pool with this
    /// context set, so work that starts under it stays under it across awaits.
    /// </summary>
    public class MainThreadContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) =>
            ThreadPool.QueueUserWorkItem(_ =>
            {
                SetSynchronizationContext(this);
                try { d(state); }
                finally { SetSynchronizationContext(null); }
            });

        public override SynchronizationContext CreateCopy() => this;
    }

    /// <summary>
    /// The device's dialogs: each alert or action sheet a page shows is kept here and answered
    /// with the choice set here.
    /// </summary>
    public static class Dialogs
    {
        public static List<string> Shown { get; } = new List<string>();
        public static bool AlertAnswer { get; set; } = true;
        public static string ActionSheetAnswer { get; set; }
    }

    public class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => "Console";
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => action();
        public Ticker CreateTicker() => new TimerTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        public Color GetNamedColor(string name) => Color.Default;
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
                return new MemoryStream(await (await client.GetAsync(uri, cancellationToken)).Content.ReadAsByteArrayAsync());
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no device storage");
        public void OpenUriAction(Uri uri) { }
        public void QuitApplication() { }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => { if (!callback()) timer.Dispose(); }, null, interval, interval);
        }

        private class TimerTicker : Ticker
        {
            private Timer _timer;
            protected override void EnableTimer() => _timer = new Timer(_ => SendSignals(), null, 0, 16);
            protected override void DisableTimer() => _timer?.Dispose();
        }
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
