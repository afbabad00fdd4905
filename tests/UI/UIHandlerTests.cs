using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Common.Commands;
using Common.Contracts.UI;
using Common.Contracts.UI.Commands;
using Common.Contracts.UI.Queries;
using Common.Queries;
using Common.Services;
using Common.Tests.Core;
using Common.ViewModels;
using Common.Views.Controls;
using Common.Xamarin.Services;
using Microsoft.Extensions.DependencyInjection;
using Stubs.XamarinFormsPlatform;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Common.Tests.UI
{
    /// <summary>The app, as it hands itself to the UI handlers.</summary>
    public class App : Application, IApplicationRoot
    {
        public App()
        {
            // the styles and colours ButtonControlView reads from the application
            Resources["FrameSelected"] = new Style(typeof(Frame));
            Resources["FrameUnselected"] = new Style(typeof(Frame));
            Resources["White"] = Color.White;
            Resources["MediumGrayTextColor"] = Color.Gray;
        }
    }

    public class DetailPage : ContentPage
    {
    }

    /// <summary>A form with the field Todo.Title and its validation label, named as XAML would.</summary>
    public class TodoPage : ContentPage
    {
        public Label TitleValidation { get; } = new Label { IsVisible = false };

        public TodoPage()
        {
            INameScope names = new NameScope();
            NameScope.SetNameScope(this, names);
            names.RegisterName(nameof(Todo.Title), new Entry());
            names.RegisterName(nameof(TitleValidation), TitleValidation);
            Content = TitleValidation;
        }
    }

    public class ItemsPage : ContentPage, IView
    {
    }

    /// <summary>A page that counts how often the handlers tell it that it is appearing again.</summary>
    public class CountingPage : ContentPage, IView
    {
        public int Appearings;
        void IView.SendAppearing() => Appearings++;
    }

    /// <summary>A modal page that leaves the back button to the app.</summary>
    public class CachedModalPage : ContentPage
    {
        protected override bool OnBackButtonPressed() => false;
    }

    public class ItemsViewModel : BaseViewModel<ItemsPage>
    {
        public ItemsViewModel(ItemsPage page) : base(page)
        {
        }

        public List<string> Items { get; } = new List<string>();

        protected override void Initialize() => WhenPropertyChanged(nameof(Items), () => { });

        /// <summary>What a hide does once its three seconds are up.</summary>
        public void Hide() => CleanUp();
    }

    /// <summary>Forms and the UI extensions share process-wide state, so these tests run alone.</summary>
    [CollectionDefinition("Forms", DisableParallelization = true)]
    public class FormsCollection { }

    [Collection("Forms")]
    public class UIHandlerTests
    {
        private readonly App _app;
        private readonly ServiceProvider _provider;

        public UIHandlerTests()
        {
            ConsolePlatform.Init();
            _app = new App { MainPage = new NavigationPage(new ContentPage()) };
            ConsolePlatform.LoadApplication(_app);
            _provider = new ServiceCollection().AddCommonServices()
                .AddServices(new[] { typeof(ApplicationRootViewAccessor).Assembly })
                .AddSingleton<IApplicationRoot>(_app)
                .AddSingleton<IViewAccessor, ApplicationRootViewAccessor>()
                .AddSingleton<IToaster, Toaster>()
                .AddSingleton<IDialogService, DialogService>()
                .AddTransient<ICommandHandler<Todo>, NoteHandlers>()
                .BuildServiceProvider();
        }

        [Fact]
        public async Task Navigation_pushes_and_pops_pages_and_shows_modals()
        {
            var commands = _provider.GetRequiredService<ICommandDispatcher>();
            var navigation = _app.MainPage.Navigation;

            (await commands.DispatchAsync(new NavigationCommand(typeof(DetailPage)) { RecordHistory = true })).EnsureSuccess();
            Assert.Equal(2, navigation.NavigationStack.Count);
            Assert.IsType<DetailPage>(navigation.NavigationStack.Last());

            (await commands.DispatchAsync(new NavigateBackCommand())).EnsureSuccess();
            Assert.Single(navigation.NavigationStack);

            (await commands.DispatchAsync(new ModalCommand { ViewType = typeof(DetailPage) })).EnsureSuccess();
            Assert.IsType<DetailPage>(Assert.Single(navigation.ModalStack));

            // from a console host's main thread, with no test runner's context standing in
            var back = Task.Run(() =>
            {
                ConsolePlatform.Init();
                try { return commands.DispatchAsync(new NavigateBackCommand()); }
                finally { System.Threading.SynchronizationContext.SetSynchronizationContext(null); }
            });
            (await back).EnsureSuccess();
            Assert.Empty(navigation.ModalStack);
        }

        [Fact]
        public async Task Back_closes_one_level_and_going_to_the_root_type_cuts_back_to_the_root()
        {
            var commands = _provider.GetRequiredService<ICommandDispatcher>();
            var navigation = _app.MainPage.Navigation;
            var under = new CountingPage();
            (await commands.DispatchAsync(new NavigationCommand(under) { RecordHistory = true })).EnsureSuccess();

            for (var i = 0; i < 2; i++)
            {
                (await commands.DispatchAsync(new ModalCommand { ViewType = typeof(CachedModalPage) })).EnsureSuccess();
                (await commands.DispatchAsync(new NavigateBackCommand())).EnsureSuccess();
            }
            Assert.Equal(2, under.Appearings);

            (await commands.DispatchAsync(new ModalCommand { ViewInstance = new Rg.Plugins.Popup.Pages.PopupPage() })).EnsureSuccess();
            (await commands.DispatchAsync(new NavigateBackCommand())).EnsureSuccess();
            Assert.Empty(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack);
            Assert.Same(under, navigation.NavigationStack.Last());

            (await commands.DispatchAsync(new NavigationCommand(typeof(DetailPage)) { RecordHistory = true })).EnsureSuccess();
            (await commands.DispatchAsync(new NavigationCommand(typeof(ContentPage)))).EnsureSuccess();
            Assert.Equal(2, navigation.NavigationStack.Count);
            Assert.All(navigation.NavigationStack, x => Assert.IsType<ContentPage>(x));
        }

        [Fact]
        public async Task Toasts_and_the_loading_overlay_reach_the_device_dialogs_and_errors_come_as_alerts()
        {
            var commands = _provider.GetRequiredService<ICommandDispatcher>();

            (await commands.DispatchAsync(ToastMessageCommand.Success("Saved"))).EnsureSuccess();
            (await commands.DispatchAsync(ToastMessageCommand.Error("Failed"))).EnsureSuccess();

            var toast = UserDialogs.Instance.Toasts.Last();
            Assert.Equal("Saved", toast.Message);
            Assert.Equal(System.Drawing.Color.Green.ToArgb(), toast.BackgroundColor.Value.ToArgb());
            Assert.Equal("Failed", UserDialogs.Instance.Alerts.Last());

            var loading = _provider.GetRequiredService<IDialogService>();
            await loading.ShowLoadingAsync("Saving");
            Assert.Equal("Saving", UserDialogs.Instance.LoadingText);
            await loading.HideLoadingAsync();
            Assert.False(UserDialogs.Instance.IsLoading);
        }

        [Fact]
        public async Task Alerts_and_action_sheets_answer_with_the_users_choice()
        {
            var queries = _provider.GetRequiredService<IQueryDispatcher>();
            Dialogs.AlertAnswer = false;
            Dialogs.ActionSheetAnswer = "Call";

            Assert.False(await queries.DispatchAsync<AlertMessageQuery, bool>(new AlertMessageQuery { Title = "Leave", Message = "Sure?", Accept = "Yes", Cancel = "No" }));
            Assert.Equal("Call", await queries.DispatchAsync<ActionSheetQuery, string>(new ActionSheetQuery { Title = "Contact", CancelAction = "Cancel", Actions = new[] { "Call", "Mail" } }));
            Assert.Contains("Leave: Sure?", Dialogs.Shown);

            Dialogs.AlertAnswer = true;
            var asCommand = await _provider.GetRequiredService<ICommandDispatcher>().DispatchAsync<AlertMessageQuery, bool>(new AlertMessageQuery { Title = "Stay", Message = "Sure?", Accept = "Yes", Cancel = "No" });
            Assert.True(asCommand.Response);
        }

        [Fact]
        public async Task Validation_errors_show_beside_their_field_and_in_one_alert()
        {
            var commands = _provider.GetRequiredService<ICommandDispatcher>();
            (await commands.DispatchAsync(new NavigationCommand(typeof(TodoPage)))).EnsureSuccess();
            var page = (TodoPage)_app.MainPage.Navigation.NavigationStack.Last();

            await commands.DispatchAsync(new Todo());
            var response = await commands.DispatchAsync(new Todo());

            var message = Assert.Single(response.Validation).Message;
            Assert.True(page.TitleValidation.IsVisible);
            Assert.Equal(message, page.TitleValidation.Text);
            Assert.Contains("Validation Problems: " + message, Dialogs.Shown);
        }

        [Fact]
        public async Task A_view_model_shows_with_its_page_and_reports_in_place_changes()
        {
            var commands = _provider.GetRequiredService<ICommandDispatcher>();
            var page = new ItemsPage();
            var model = new ItemsViewModel(page);
            var changed = new List<string>();
            model.PropertyChanged += (o, e) => { lock (changed) changed.Add(e.PropertyName); };

            (await commands.DispatchAsync(new NavigationCommand(page) { RecordHistory = true })).EnsureSuccess();
            model.Items.Add("milk");
            for (var i = 0; i < 60 && !changed.Contains(nameof(model.Items)); i++)
                await Task.Delay(50);

            Assert.True(model.IsShowing);
            Assert.Contains(nameof(model.Items), changed);

            (await commands.DispatchAsync(new NavigateBackCommand())).EnsureSuccess();
            for (var i = 0; i < 60 && model.IsShowing; i++)
                await Task.Delay(50);
            Assert.False(model.IsShowing);
        }

        [Fact]
        public async Task A_view_model_navigates_through_its_UI_extensions_and_failures_come_back_as_a_response()
        {
            DependencyResolver.SetResolver(_provider);
            try
            {
                var model = new ItemsViewModel(new ItemsPage());

                await model.NavigateTo<DetailPage>();
                Assert.IsType<DetailPage>(_app.MainPage.Navigation.NavigationStack.Last());

                var failed = await model.DispatchCommandAsync(new Boom());
                Assert.Equal("Critical Failure", Assert.Single(failed.Validation).Message);

                var events = _provider.GetRequiredService<Common.Events.IEventAggregator>();
                var seen = new List<string>();
                model.OnEventOnce<NoteAdded>(x => seen.Add("once " + x.Title), x => x.Title == "b");
                foreach (var title in new[] { "a", "b", "b" })
                    events.Publish(new NoteAdded { Title = title });
                model.OnObserve<NoteAdded>(o => o.Subscribe(x => seen.Add("alive " + x.Title)), onlyWhileShowing: false);
                model.Hide();
                events.Publish(new NoteAdded { Title = "c" });
                Assert.Equal(new[] { "once b", "alive c" }, seen);
            }
            finally
            {
                DependencyResolver.SetResolver(() => null);
            }
        }

        [Fact]
        public void ButtonControlView_shows_icon_and_text_and_toggles_before_its_command()
        {
            bool? activeWhenRun = null;
            var button = new ButtonControlView { IsToogle = true, Text = "Go", ImageSource = "go.png" };
            button.Command = new Command(() => activeWhenRun = button.IsActive);

            var views = ((StackLayout)button.Content).Children;
            Assert.All(views, view => Assert.True(view.IsVisible));
            Assert.Equal("Go", ((Label)views[1]).Text);

            ((TapGestureRecognizer)button.GestureRecognizers.Single()).Command.Execute(null);
            Assert.True(activeWhenRun);
            Assert.Same(button.StyleActive, button.Style);
        }
    }
}
