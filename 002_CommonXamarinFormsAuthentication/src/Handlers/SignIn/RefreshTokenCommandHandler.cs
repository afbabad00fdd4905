/*
 * Refreshes the current account's tokens against the identity server and stores them. It looks up
 * the current account, fetches the discovery document, then posts a refresh_token grant to the
 * token endpoint, retrying each request on transport or connectivity failures. On success the
 * access, refresh and identity tokens and the expiry claim are replaced on the account. The
 * account is then written to secure storage through AccountStoreTokenHandler and raised as a
 * SignInEvent. Non-transient failures return an unsuccessful warning response, while transient
 * failures that outlast the retries return the same plain response as success.
 */
using Common.Commands;
using Common.Contracts.Accounts;
using Common.Events;
using Common.Queries;
using Common.Xamarin.Forms.Authentication.Contracts;
using Common.Xamarin.Forms.Authentication.Contracts.SignIn;
using IdentityModel.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Common.Xamarin.Forms.Authentication.Handlers.SignIn
{
    public class RefreshTokenCommandHandler : ICommandHandlerAsync<RefreshTokenCommand, ICommandResponse>
    {
        private static volatile bool _busyRefreshing;

        private readonly IdentityServerConfiguration _identityServerConfiguration;
        private readonly IConfiguration _configuration;
        private readonly IEventDispatcher _eventDispatcher;
        private readonly IQueryDispatcher _queryDispatcher;

        ILogger<RefreshTokenCommandHandler> _logger;
        public RefreshTokenCommandHandler(IdentityServerConfiguration identityServerConfiguration,
            IEventDispatcher eventDispatcher, IQueryDispatcher queryDispatcher,
            IConfiguration configuration,
            ILogger<RefreshTokenCommandHandler> logger
            )
        {
            _identityServerConfiguration = identityServerConfiguration;
            _eventDispatcher = eventDispatcher;
            _queryDispatcher = queryDispatcher;
            _configuration = configuration;
            _logger = logger;
        }

        public async Task<ICommandResponse> ExecuteAsync(RefreshTokenCommand command)
        {
            // The query is dispatched with a null query object; a null result ends the command
            // with a warning-only failure.
            var currentAccount = await _queryDispatcher.DispatchAsync<CurrentAccountQuery, AccountModel>(null)
                .ConfigureAwait(false);

            if (currentAccount == null)
            {
                return new CommandResponse().WithValidation(new Common.Validation.ValidationResult("Current account does not exist")
                {
                    WarningOnly = true
                }).UnSuccessful();
            }

            using (var client = new HttpClient()
            {
                BaseAddress = _identityServerConfiguration.BaseUri
            })
            {
                // Allows up to 10 attempts with a 10 second pause before each retry, so there are
                // at most 90 seconds of waiting before the last attempt.
                int tryCountDiscoveryDocumentResponse = 0;
                DiscoveryDocumentResponse discoveryDocumentResponse;
                do
                {
                    if (tryCountDiscoveryDocumentResponse > 0)
                    {
                        await Task.Delay(10000);
                    }

                    discoveryDocumentResponse = await client.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
                    {
                        Address = _identityServerConfiguration.BaseUri.ToString(),
                        Policy = new DiscoveryPolicy()

                    }).ConfigureAwait(false);
                    tryCountDiscoveryDocumentResponse++;

                    // A successful response has no HTTP error type and no exception, so it also
                    // leaves the loop here; only HTTP-level errors and connectivity exceptions are
                    // retried.
                    if (discoveryDocumentResponse.ErrorType != ResponseErrorType.Http && !discoveryDocumentResponse.Exception.IsConnectivityProblem())
                        break; // bail

                } while (tryCountDiscoveryDocumentResponse < 10);

                if (discoveryDocumentResponse.IsError)
                {
                    if (discoveryDocumentResponse.ErrorType != ResponseErrorType.Http
                        && !discoveryDocumentResponse.Exception.IsConnectivityProblem())
                        return new CommandResponse().WithValidation(new Common.Validation.ValidationResult("Failed to request discovery document")
                        {
                            WarningOnly = true
                        }).UnSuccessful();

                    
                    // Still failing on a transient error after all retries: no validation result
                    // is attached, and the stored tokens are left untouched.
                    return new CommandResponse();
                }

                // request token
                var storedRefreshToken = currentAccount.Claims.GetValue("refresh_token", string.Empty);
                int tryCountTokenResponse = 0;
                TokenResponse tokenResponse = null;
                do
                {
                    if (tryCountTokenResponse > 0)
                    {
                        await Task.Delay(10000);
                    }

                    // Client id and secret go in the Authorization header, and the configured
                    // scopes are joined by spaces to form the scope parameter.
                    tokenResponse = await client.RequestRefreshTokenAsync(new RefreshTokenRequest
                    {
                        Address = discoveryDocumentResponse.TokenEndpoint,
                        ClientId = _identityServerConfiguration.Client,
                        ClientSecret = _identityServerConfiguration.Secret,
                        RefreshToken = storedRefreshToken,
                        ClientCredentialStyle = ClientCredentialStyle.AuthorizationHeader,
                        GrantType = "refresh_token",
                        Scope = string.Join(" ", _identityServerConfiguration.Scopes.ToArray())

                    }).ConfigureAwait(false);
                    tryCountTokenResponse++;

                    if (tokenResponse.ErrorType != ResponseErrorType.Http
                        && !tokenResponse.Exception.IsConnectivityProblem())
                        break; // bail
                }
                while (tryCountTokenResponse < 10);

                if (tokenResponse.IsError)
                {
                    if (tokenResponse.ErrorType != ResponseErrorType.Http
                        && !tokenResponse.Exception.IsConnectivityProblem())
                    {
                        // Only non-transient token errors are logged, with the server's error
                        // description.
                        _logger.LogError("Refresh Token Failed : " + tokenResponse.ErrorDescription);

                        return new CommandResponse().WithValidation(new Common.Validation.ValidationResult("Failed to request a refresh token")
                        {
                            WarningOnly = true
                        }).UnSuccessful();
                    }

                    return new CommandResponse();
                }

                // A server that sends no new refresh or identity token leaves the stored ones valid.
                var refreshToken = tokenResponse.RefreshToken ?? storedRefreshToken;
                var idToken = tokenResponse.IdentityToken ?? currentAccount.Claims.GetValue("id_token", string.Empty);

                // Each token claim is swapped by removing the first claim of that type and
                // appending a new one; if an account held duplicates, the later ones would remain
                // beside the new value.
                currentAccount.Claims.Remove(currentAccount.Claims.FirstOrDefault(x => x.Type == "access_token"));
                currentAccount.Claims.Add(new Claim("access_token", tokenResponse.AccessToken));

                currentAccount.Claims.Remove(currentAccount.Claims.FirstOrDefault(x => x.Type == "refresh_token"));
                currentAccount.Claims.Add(new Claim("refresh_token", refreshToken));

                currentAccount.Claims.Remove(currentAccount.Claims.FirstOrDefault(x => x.Type == "id_token"));
                currentAccount.Claims.Add(new Claim("id_token", idToken));

                // ExpiresIn is in seconds counted from now. For example, 3600 gives an expiry one
                // hour after this moment, written in the invariant format that
                // AccountExtensions.Expiry parses.
                var expiryTimeSpan = TimeSpan.FromSeconds(tokenResponse.ExpiresIn);
                var expiryDate = DateTimeOffset.UtcNow.Add(expiryTimeSpan);

                currentAccount.Claims.Remove(currentAccount.Claims.FirstOrDefault(x => x.Type == "expiry"));
                currentAccount.Claims.Add(new Claim("expiry", expiryDate.ToString(CultureInfo.InvariantCulture)));

                var evt = new SignInEvent() { Account = currentAccount };
                // A fresh handler instance has its _raisingSignIn flag cleared, so the refreshed
                // account replaces what is stored before the event reaches other handlers.
                await new AccountStoreTokenHandler(_configuration, _eventDispatcher).HandleAsync(evt);

                await _eventDispatcher.RaiseEventAsync(evt);
            }

            return new CommandResponse();
        }
    }
}
