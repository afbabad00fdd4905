/*
 * Signs a user in through the identity server's browser-based authorization-code flow. It first
 * tries a token refresh and opens the browser only when that fails. ExecuteAsync uses static flags
 * so that a call made during a sign-in returns instead of starting another, after waiting on the
 * running sign-in's task. The work runs on a background task whose continuation resets the flags
 * and rethrows any failure. A completed login goes to ProcessResultAsync, which builds an
 * AccountModel from tokens and profile claims, adds provider claims, passes it to the store
 * handler and then raises SignInEvent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Common.Collections;
using Common.Commands;
using Common.Contracts.Accounts;
using Common.Events;
using Common.Queries;
using Common.Services;
using Common.Validation;
using Common.Xamarin.Forms.Authentication.Contracts;
using Common.Xamarin.Forms.Authentication.Contracts.Account;
using Common.Xamarin.Forms.Authentication.Contracts.SignIn;
using Common.Xamarin.Forms.Authentication.Contracts.SignOut;
using IdentityModel.Client;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Common.Xamarin.Forms.Authentication.Handlers.SignIn
{
    public class SignInWithHybridCommandHandler :
        ICommandHandlerAsync<SignInWithHybridCommand>,
        IEventHandlerAsync<SignOutEvent>
    {
        private readonly IdentityServerConfiguration _identityServerConfiguration;
        private readonly IConfiguration _configuration;
        private readonly IBrowser _browser;
        private readonly IEventDispatcher _eventDispatcher;
        private readonly IQueryDispatcher _queryDispatcher;
        private readonly ICommandDispatcher _commandDispatcher;
        private readonly IEnumerable<IAccountClaimsProvider> _accountClaimsProviders;
        /// <summary>
        /// These fields are static, so the busy guard, the completing flag and the recorded task
        /// are shared by every instance of this handler, not held per object.
        /// </summary>
        private static bool _busySigningIn;
        private static bool _completingSignIn;
        /// <summary>
        /// The running sign-in, assigned when it starts, so a call arriving during it waits for this
        /// run and not an earlier one.
        /// </summary>
        private static Task _loggingInTask;
        /// <summary>
        /// The login loop polls this source; when cancellation is requested, the loop stops waiting
        /// and the login result is left unprocessed.
        /// </summary>
        private static CancellationTokenSource _loggingInTaskCancellationTokenSource;
        private static volatile bool _signingOut;

        public SignInWithHybridCommandHandler(
            IdentityServerConfiguration identityServerConfiguration,
            IBrowser browser,
            IEventDispatcher eventDispatcher,
            IQueryDispatcher queryDispatcher,
            ICommandDispatcher commandDispatcher,
            IConfiguration configuration,
            IEnumerable<IAccountClaimsProvider> accountClaimsProviders)
        {
            _identityServerConfiguration = identityServerConfiguration;
            _browser = browser;
            _eventDispatcher = eventDispatcher;
            _queryDispatcher = queryDispatcher;
            _commandDispatcher = commandDispatcher;
            _configuration = configuration;
            _accountClaimsProviders = accountClaimsProviders;
        }

        public async Task ExecuteAsync(SignInWithHybridCommand command)
        {
            // A call arriving while another sign-in is in progress does not start a second one; it
            // waits for the recorded task, if any, and then returns.
            if (_busySigningIn)
            {
                if (_loggingInTask != null)
                {
                    // Awaiting the finished task rethrows its failure to this caller as well;
                    // otherwise the caller waits a further two seconds before returning.
                    var task = await Task.WhenAny(_loggingInTask);
                    await task;
                    await Task.Delay(2000);
                    var exception = task.Exception?.GetBaseException();
                    if (exception != null)
                    {
                        throw exception;
                    }
                }

                return;
            }

            // The flag is set before any await so that a re-entrant call sees the guard; the
            // continuation clears it whether the run succeeds or fails.
            _busySigningIn = true;
            _loggingInTaskCancellationTokenSource = new CancellationTokenSource();

            // Task.Run followed by an async ContinueWith yields a Task<Task>; Unwrap gives the
            // continuation's inner task, which is stored at once and awaited at the end to
            // surface its exception.
            _loggingInTask = Task.Run(async () =>
            {
                // A successful refresh of the stored tokens means no browser round trip is needed,
                // so the run ends here and the continuation still resets the flags.
                var tokenRefreshed = await RefreshAccessToken();
                if (tokenRefreshed)
                {
                    return;
                }

                // Uses the authorization-code flow with redirect response mode against the
                // configured authority. Scopes are space-joined, so openid and profile become
                // "openid profile", and the injected browser presents the login page.
                var options = new OidcClientOptions
                {
                    Policy = new Policy
                    {
                        Discovery = new DiscoveryPolicy(),
                    },
                    ResponseMode = OidcClientOptions.AuthorizeResponseMode.Redirect,
                    Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode,
                    Authority = _identityServerConfiguration.BaseUri.ToString(),
                    ClientId = _identityServerConfiguration.Client,
                    ClientSecret = _identityServerConfiguration.Secret,
                    Scope = string.Join(" ", _identityServerConfiguration.Scopes.ToArray()),
                    RedirectUri = _identityServerConfiguration.RedirectUri.ToString(),
                    Browser = _browser,
                };

                var oidcClient = new OidcClient(options);
                // LoginAsync is not awaited directly, so the loop below can poll it every 50 ms
                // and stop early when the cancellation source is signalled.
                var resultTask = oidcClient.LoginAsync(new LoginRequest());

                while (!resultTask.IsCompleted)
                {
                    await Task.Delay(50);
                    if (_loggingInTaskCancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }
                }

                // Only a finished, non-canceled login is processed; a faulted login rethrows on
                // await and reaches the continuation below.
                if (resultTask.IsCompleted)
                {
                    _completingSignIn = true;
                    if (!resultTask.IsCanceled)
                    {
                        var result = await resultTask;
                        await ProcessResultAsync(result);
                    }
                }
            }, _loggingInTaskCancellationTokenSource.Token)
                .ContinueWith(async result =>
                {
                    // This runs after the background task in every outcome, so the token source is
                    // disposed and both flags are cleared before any exception is rethrown to the
                    // awaiting caller.
                    _loggingInTaskCancellationTokenSource?.Dispose();
                    _loggingInTaskCancellationTokenSource = null;
                    _busySigningIn = false;
                    _completingSignIn = false;

                    // GetBaseException unwraps the AggregateException so the caller sees the
                    // original error type.
                    var toThrow = result.Exception?.GetBaseException();
                    if (toThrow != null)
                    {
                        throw toThrow;
                    }
                }).Unwrap();

            await _loggingInTask;
        }

        /// <summary>
        /// Null results and errors other than a user cancel are shown as error toasts, while a user
        /// cancel or a missing user ends silently without storing anything.
        /// </summary>
        private async Task ProcessResultAsync(LoginResult result)
        {
            if (result == null)
            {
                var toaster = DependencyResolver.GetService<IToaster>();
                await toaster.ErrorAsync("Something went wrong");

                return;
            }

            if (result.IsError && result.Error != "UserCancel")
            {
                var toaster = DependencyResolver.GetService<IToaster>();
                await toaster
                    .ErrorAsync(result.Error);

                return;
            }

            if (result.IsError && result.Error == "UserCancel")
            {
                return;
            }

            if (result.User == null)
            {
                return;
            }

            // Missing profile claims become empty strings, so full_name keeps a trailing or
            // leading space when one name is absent; for example, "Ada" and "" give "Ada ".
            var firstName = result.User.Claims.FirstOrDefault(x => x.Type == "given_name")?.Value ?? string.Empty;
            var lastName = result.User.Claims.FirstOrDefault(x => x.Type == "family_name")?.Value ?? string.Empty;
            var email = result.User.Claims.FirstOrDefault(x => x.Type == "email")?.Value ?? string.Empty;
            // All role claims are kept and stored as one JSON array claim; for example, admin and
            // editor become ["admin","editor"].
            var roles = result.User.Claims.Where(x => x.Type == ClaimTypes.Role)
                .Select(x => x.Value)
                .ToList();
            var sessionId = result.User.Claims.FirstOrDefault(x => x.Type == "sid")?.Value ?? string.Empty;
            var id = result.User.Claims.FirstOrDefault(x => x.Type == "sub")?.Value ?? string.Empty;

            // The expiry claim is the token expiration in UTC, formatted with the invariant
            // culture; a missing refresh token is stored as the literal none.
            var account = new AccountModel
            {
                Username = result.User.Identity.Name,
                Claims =
                {
                    new Claim("access_token", result.AccessToken),
                    new Claim("refresh_token", result.RefreshToken ?? "none"),
                    new Claim("expiry", new DateTimeOffset(result.AccessTokenExpiration.ToUniversalTime()).ToString(CultureInfo.InvariantCulture)),
                    new Claim("id_token", result.IdentityToken),
                    new Claim("full_name", firstName + " " + lastName),
                    new Claim("given_name", firstName),
                    new Claim("family_name", lastName),
                    new Claim("email", email),
                    new Claim("id", id),
                    new Claim("sid", sessionId),
                    new Claim("flow", "hybrid"),
                    new Claim("roles", JsonConvert.SerializeObject(roles)),
                },
            };

            // Each registered provider receives the account as built so far, and the claims it
            // returns are appended to the same claim list.
            await _accountClaimsProviders.ForEachAsync(async accountClaimsProvider =>
                (await accountClaimsProvider
                    .GetAccountClaimsAsync(account)).ForEach(claim =>
                {
                    account.Claims.Add(claim);
                }));

            var signInEvent = new SignInEvent { Account = account };

            // The store handler runs before SignInEvent is raised, so the account has passed
            // through it by the time other handlers receive the event.
            var storeTokenHandler = new AccountStoreTokenHandler(_configuration, _eventDispatcher);
            await storeTokenHandler.HandleAsync(signInEvent);
            await _eventDispatcher.RaiseEventAsync(signInEvent);
        }

        /// <summary>
        /// Dispatches RefreshTokenCommand with no account set and reports only whether the command
        /// succeeded.
        /// </summary>
        public async Task<bool> RefreshAccessToken()
        {
            var commandResult = await _commandDispatcher
                .DispatchAsync(new RefreshTokenCommand());

            return commandResult.Success;
        }

        /// <summary>
        /// Only records the sign-out in a static flag and completes immediately.
        /// </summary>
        public Task HandleAsync(SignOutEvent raisedEvent)
        {
            _signingOut = true;
            return Task.CompletedTask;
        }
    }
}
