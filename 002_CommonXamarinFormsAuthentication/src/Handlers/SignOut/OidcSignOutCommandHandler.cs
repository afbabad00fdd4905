/*
 * Signs the current user out. For accounts that did not sign in with the password flow, it ends
 * the session at the identity provider through OidcClient in a hidden browser. It then deletes
 * every account stored under the configured ServiceId. Whatever happens, including a missing
 * account or an exception, the finally block raises SignOutEvent and only then clears the static
 * _busySigningOut flag. So a SignOutCommand executed on any instance while the event is still
 * being raised returns without doing anything.
 */
using Common.Commands;
using Common.Contracts.Accounts;
using Common.Events;
using Common.Queries;
using Common.Xamarin.Forms.Authentication.Contracts;
using Common.Xamarin.Forms.Authentication.Contracts.SignOut;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using Microsoft.Extensions.Configuration;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Xamarin.Forms.Authentication.Handlers.SignOut
{
    public class OidcSignOutCommandHandler : ICommandHandlerAsync<SignOutCommand>
    {
        private readonly IConfiguration _configuration;
        private readonly IBrowser _browser;
        private readonly IEventDispatcher _eventDispatcher;
        private readonly IQueryDispatcher _queryDispatcher;

        /// <summary>
        /// Static, so one flag is shared by every instance of the handler.
        /// </summary>
        private static volatile bool _busySigningOut = false;

        public OidcSignOutCommandHandler(IConfiguration configuration, IBrowser browser, IEventDispatcher eventDispatcher, IQueryDispatcher queryDispatcher)
        {
            _configuration = configuration;
            _browser = browser;
            _eventDispatcher = eventDispatcher;
            _queryDispatcher = queryDispatcher;
        }

        public async Task ExecuteAsync(SignOutCommand command)
        {
            // A sign-out already running raises the event and clears the flag itself.
            if (_busySigningOut) return;

            try
            {
                _busySigningOut = true;
                var currentAccount = await _queryDispatcher.DispatchAsync<CurrentAccountQuery, AccountModel>(new CurrentAccountQuery())
                    .ConfigureAwait(false);

                if (currentAccount != null)
                {
                    var idToken = currentAccount.IdToken();

                    var options = new OidcClientOptions
                    {
                        Policy = new Policy
                        {
                            Discovery = new IdentityModel.Client.DiscoveryPolicy()
                        }
                    };

                    // A missing flow claim reads as an empty string, which is not "password", so
                    // such accounts go through the identity provider logout.
                    var flow = currentAccount.Claims.GetValue<string>("flow", string.Empty);
                    if (flow != "password")
                    {
                        // Settings come from the IdentityServer configuration section;
                        // PostLogoutRedirectUri is where the provider sends the browser after
                        // ending its session.
                        var configuration = _configuration.GetSection("IdentityServer").Get<IdentityServerConfiguration>();

                        options.ResponseMode = OidcClientOptions.AuthorizeResponseMode.Redirect;
                        options.Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode;
                        options.Authority = configuration.BaseUri.ToString();
                        options.ClientId = configuration.Client;
                        options.ClientSecret = configuration.Secret;
                        options.Scope = string.Join(" ", configuration.Scopes.ToArray());
                        options.Browser = _browser;
                        options.PostLogoutRedirectUri = configuration.RedirectUri.ToString();

                        var client = new OidcClient(options);

                        // The stored id token is passed as the hint that identifies the session to
                        // end.
                        await client.LogoutAsync(new LogoutRequest()
                        {
                            IdTokenHint = idToken,
                            BrowserDisplayMode = DisplayMode.Hidden
                        });
                    }

                    var accounts = await SecureStorageAccountStore.FindAccountsForServiceAsync(
                        _configuration.GetValue<string>("ServiceId", string.Empty))
                            .ConfigureAwait(false);

                    // Accounts are deleted one at a time, and each DeleteAsync rereads and
                    // rewrites the whole stored list.
                    foreach (var acc in accounts)
                    {
                        await SecureStorageAccountStore.DeleteAsync(acc,
                            _configuration.GetValue<string>("ServiceId", string.Empty)
                        ).ConfigureAwait(false);
                    }
                }
            }
            finally
            {
                await _eventDispatcher.RaiseEventAsync(new SignOutEvent());
                _busySigningOut = false;
            }
        }
    }
}
