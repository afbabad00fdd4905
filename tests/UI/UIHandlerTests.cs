using System.Linq;
using System.Threading.Tasks;
using Common.Commands;
using Common.Contracts.UI;
using Common.Contracts.UI.Commands;
using Common.Services;
using Microsoft.Extensions.DependencyInjection;
using Stubs.XamarinFormsPlatform;
using Xamarin.Forms;
using Xunit;

namespace Common.Tests.UI
{
    /// <summary>The app, as it hands itself to the UI handlers.</summary>
    public class App : Application, IApplicationRoot
    {
    }

    public class DetailPage : ContentPage
    {
    }

    [Collection("Forms")]
    public class UIHandlerTests
    {
        private readonly App _app;
        private readonly ServiceProvider _provider;

        public UIHandlerTests()
        {
            ConsolePlatform.Init();
            _app = new App { MainPage = new NavigationPage(new ContentPage()) };
            _provider = new ServiceCollection().AddCommonServices()
                .AddServices(new[] { typeof(ApplicationRootViewAccessor).Assembly })
                .AddSingleton<IApplicationRoot>(_app)
                .AddSingleton<IViewAccessor, ApplicationRootViewAccessor>()
                .BuildServiceProvider();
        }

        [Fact]
        public async Task Navigation_pushes_and_pops_pages_and_shows_modals()
        {
            var commands = _provider.GetRequiredService<ICommandDispatcher>();
            var navigation = _app.MainPage.Navigation;

            (await commands.DispatchAsync(new NavigationCommand(typeof(DetailPage)))).EnsureSuccess();
            Assert.IsType<DetailPage>(navigation.NavigationStack.Last());

            (await commands.DispatchAsync(new NavigateBackCommand())).EnsureSuccess();
            Assert.Single(navigation.NavigationStack);

            (await commands.DispatchAsync(new ModalCommand { ViewType = typeof(DetailPage) })).EnsureSuccess();
            Assert.IsType<DetailPage>(Assert.Single(navigation.ModalStack));
        }
    }
}
