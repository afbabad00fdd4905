using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Commands;
using Common.Contracts.Accounts;
using Common.Contracts.UI.Events;
using Common.Contracts.Commands;
using Common.Contracts.Connectivity;
using Common.Events;
using Common.Services;
using Common.Tests.Core;
using Common.Tests.Rest;
using Common.Xamarin.Services;
using Contracts.Companies;
using Common.Queries;
using Common.Security.Claims;
using Common.Xamarin.Forms.Authentication;
using Common.Xamarin.Forms.Authentication.Contracts;
using Common.Xamarin.Forms.Authentication.Contracts.Account;
using Common.Xamarin.Forms.Authentication.Contracts.SignIn;
using Common.Xamarin.Forms.Authentication.Contracts.SignOut;
using Common.Xamarin.Forms.Authentication.Handlers.Queries;
using IdentityModel.OidcClient.Browser;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Stubs.BackEnd;
using Stubs.SignInServer;
using Xunit;

namespace Common.Tests.SignIn
{
    /// <summary>The browser stand-in, kept at the sign-in page while Release is set and not completed.</summary>
    public sealed class HeldBrowser : IBrowser
    {
        public TaskCompletionSource<bool> Release { get; set; }

        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, System.Threading.CancellationToken cancellationToken = default)
        {
            if (Release != null) await Release.Task;
            return await new Browser().InvokeAsync(options, cancellationToken);
        }
    }

    public sealed class SignInTests : IDisposable
    {
        private readonly SignInServer _server = new SignInServer("ann", "secret", "app");
        private readonly BackEndServer _backEnd = new BackEndServer();
        private readonly HeldBrowser _browser = new HeldBrowser();
        private readonly IConfigurationRoot _configuration;
        private readonly ServiceProvider _provider;
        private readonly ICommandDispatcher _commands;
        private readonly IQueryDispatcher _queries;
        private readonly List<object> _raised = new List<object>();

        public SignInTests()
        {
            var configuration = _configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ServiceId"] = "tests-" + Guid.NewGuid(),
                ["IdentityServer:BaseUri"] = _server.BaseUri.ToString(),
                ["IdentityServer:Client"] = "app",
                ["IdentityServer:RedirectUri"] = "app://signed-in",
                ["IdentityServer:Scopes:0"] = "openid",
            }).Build();
            var api = new CompanyApi(_backEnd.BaseUri);
            _provider = new ServiceCollection().AddCommonServices().AddRestServices()
                .AddSingleton<IRestApi>(api)
                .AddSingleton<IRestAuthenticatorMapper>(api)
                .AddSingleton<IRepository<RestCommandModel>>(new ListRepository<RestCommandModel>())
                .AddServices(new[] { typeof(SecureStorageAccountStore).Assembly })
                .AddSingleton<IConfiguration>(configuration)
                .AddSingleton(configuration.GetSection("IdentityServer").Get<IdentityServerConfiguration>())
                .AddSingleton(typeof(ILogger<>), typeof(NullLogger<>))
                .AddSingleton<IBrowser>(_browser)
                .AddTransient<ICurrentUserProvider, CurrentAccountQueryHandler>()
                .BuildServiceProvider();
            api.Authenticator = new CurrentAccountBearerTokenAuthenticator(_provider);
            _commands = _provider.GetRequiredService<ICommandDispatcher>();
            _queries = _provider.GetRequiredService<IQueryDispatcher>();
            var events = _provider.GetRequiredService<IEventAggregator>();
            events.Subscribe<SignInEvent>(_raised.Add);
            events.Subscribe<AccountStoredEvent>(_raised.Add);
            events.Subscribe<SignOutEvent>(_raised.Add);
        }

        public void Dispose()
        {
            _provider.Dispose();
            _server.Dispose();
            _backEnd.Dispose();
        }

        private Task<AccountModel> CurrentAsync() => _queries.DispatchAsync<CurrentAccountQuery, AccountModel>(new CurrentAccountQuery());

        [Fact]
        public async Task A_wrong_password_or_a_refused_user_info_call_stores_nothing()
        {
            var response = await _commands.DispatchAsync(new SignInWithPasswordCommand { Username = "ann", Password = "wrong" });

            Assert.False(response.Success);
            Assert.Contains(response.Validation, x => x.Message == "invalid username or password");

            _configuration["IdentityServer:Scopes:0"] = "profile";
            Assert.False((await _commands.DispatchAsync(new SignInWithPasswordCommand { Username = "ann", Password = "secret" })).Success);
            Assert.Null(await CurrentAsync());
            Assert.Empty(_raised);
        }

        [Fact]
        public async Task Password_sign_in_stores_the_account_which_refresh_restore_and_sign_out_act_on()
        {
            _server.ExpiresIn = 0;
            Assert.True((await _commands.DispatchAsync(new SignInWithPasswordCommand { Username = "ann", Password = "secret" })).Success);
            var account = await CurrentAsync();
            Assert.Equal("ann", account.Username);
            Assert.Equal("ann@localhost", account.Email());
            Assert.True(account.IsExpired());
            Assert.Equal("ann", _provider.GetRequiredService<ICurrentUserProvider>().User.GetUserId());
            Assert.Contains(_raised, x => x is SignInEvent);
            Assert.Contains(_raised, x => x is AccountStoredEvent);

            _server.ExpiresIn = 3600;
            Assert.True((await _commands.DispatchAsync(new RefreshTokenCommand())).Success);
            var refreshed = await CurrentAsync();
            Assert.False(refreshed.IsExpired());
            Assert.NotEqual(account.AccessToken(), refreshed.AccessToken());
            Assert.Equal(account.IdToken(), refreshed.IdToken());

            await _commands.DispatchAsync(new AddOrUpdateCompanyCommand { Name = "Acme" });
            Assert.Equal("Bearer " + refreshed.AccessToken(), Assert.Single(_backEnd.Authorizations));

            _raised.Clear();
            await _provider.GetRequiredService<IEventDispatcher>().RaiseEventAsync(new ApplicationOpenedEvent());
            Assert.Equal("ann", Assert.IsType<SignInEvent>(Assert.Single(_raised)).Account.Username);

            await _commands.DispatchAsync(new SignOutCommand());
            Assert.Null(await CurrentAsync());
            Assert.Contains(_raised, x => x is SignOutEvent);
        }
    
        [Fact]
        public async Task Browser_sign_in_stores_the_account_and_sign_out_ends_the_session()
        {
            _server.ClientSecret = _provider.GetRequiredService<IdentityServerConfiguration>().Secret = "app-secret";
            (await _commands.DispatchAsync(new SignInWithHybridCommand())).EnsureSuccess();
            Assert.Equal("ann", (await CurrentAsync()).Username);
            Assert.Contains("GET connect/authorize", _server.Requests);
            Assert.True((await _commands.DispatchAsync(new RefreshTokenCommand())).Success);

            await _commands.DispatchAsync(new SignOutCommand());
            Assert.Null(await CurrentAsync());
            Assert.Contains("GET connect/endsession", _server.Requests);
        }

        [Fact]
        public async Task A_browser_sign_in_asked_for_during_another_waits_for_that_one()
        {
            (await _commands.DispatchAsync(new SignInWithHybridCommand())).EnsureSuccess();
            await _commands.DispatchAsync(new SignOutCommand());

            _browser.Release = new TaskCompletionSource<bool>();
            var running = _commands.DispatchAsync(new SignInWithHybridCommand());
            await Task.Delay(200);
            var asked = _commands.DispatchAsync(new SignInWithHybridCommand());
            Assert.NotSame(asked, await Task.WhenAny(asked, Task.Delay(2500)));

            _browser.Release.SetResult(true);
            (await asked).EnsureSuccess();
            Assert.True(running.IsCompleted);
            Assert.Equal("ann", (await CurrentAsync()).Username);
        }

        [Fact]
        public async Task A_401_signs_in_through_the_browser_and_the_request_goes_again_with_the_new_token()
        {
            _backEnd.RequireBearerToken = true;
            for (var i = 1; i <= 2; i++)
            {
                _server.ExpiresIn = 0;
                (await _commands.DispatchAsync(new SignInWithPasswordCommand { Username = "ann", Password = "secret" })).EnsureSuccess();
                _server.ExpiresIn = 3600;
                _server.RevokeRefreshTokens();

                Assert.True((await _commands.DispatchAsync(new AddOrUpdateCompanyCommand { Name = "Acme " + i })).Success);

                Assert.Equal(i, _backEnd.Items("company").Count);
                Assert.Null(_backEnd.Authorizations[^2]);
                Assert.Equal("Bearer " + (await CurrentAsync()).AccessToken(), _backEnd.Authorizations[^1]);
                Assert.Equal(i, _server.Requests.Count(x => x == "GET connect/authorize"));
            }
        }
    }
}
