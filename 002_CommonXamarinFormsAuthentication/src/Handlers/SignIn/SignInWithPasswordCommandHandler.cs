/*
 * Signs in with the resource-owner password grant. It fetches the identity server's discovery
 * document, requests tokens with the user's credentials and, on success, loads user-info claims
 * for the new access token. Those claims, the tokens and the command's extra properties become an
 * AccountModel, and registered claims providers add more. The account then goes to the store
 * handler before SignInEvent is raised. A token or user-info error comes back as a validation
 * failure in the command response instead of an exception; success returns an empty response.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Threading.Tasks;
using Common.Collections;
using Common.Commands;
using Common.Contracts.Accounts;
using Common.Events;
using Common.Validation;
using Common.Xamarin.Forms.Authentication.Contracts;
using Common.Xamarin.Forms.Authentication.Contracts.Account;
using Common.Xamarin.Forms.Authentication.Contracts.SignIn;
using IdentityModel.Client;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace Common.Xamarin.Forms.Authentication.Handlers.SignIn
{
    public class SignInWithPasswordCommandHandler :
        ICommandHandlerAsync<SignInWithPasswordCommand, ICommandResponse>
    {
        private readonly IConfiguration _configuration;
        private readonly IEventDispatcher _eventDispatcher;
        private readonly IEnumerable<IAccountClaimsProvider> _accountClaimsProviders;

        public SignInWithPasswordCommandHandler(
            IConfiguration configuration,
            IEventDispatcher eventDispatcher,
            IEnumerable<IAccountClaimsProvider> accountClaimsProviders)
        {
            _configuration = configuration;
            _eventDispatcher = eventDispatcher;
            _accountClaimsProviders = accountClaimsProviders;
        }

        public async Task<ICommandResponse> ExecuteAsync(SignInWithPasswordCommand command)
        {
            var storedAccounts = await SecureStorageAccountStore
                .FindAccountsForServiceAsync(_configuration.GetValue("ServiceId", string.Empty));

            // The IdentityServer section supplies the base address, client id and scopes; the
            // HttpClient is disposed when the method returns.
            var identityServerConfig = _configuration
                .GetSection("IdentityServer").Get<IdentityServerConfiguration>();

            using var client = new HttpClient {BaseAddress = identityServerConfig.BaseUri};
            
            // The token and user-info endpoints come from the discovery document rather than from
            // fixed paths.
            var discovery = await client.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest());

            var response = await client.RequestPasswordTokenAsync(new PasswordTokenRequest
            {
                Address = discovery.TokenEndpoint,
                ClientId = identityServerConfig.Client,
                UserName = command.Username,
                Password = command.Password,
                Scope = string.Join(" ", identityServerConfig.Scopes.ToArray()),
            });

            // Underscores in the error description become spaces, so invalid_username_or_password
            // reads "invalid username or password"; without a description, the raw error code is
            // used.
            if (response.IsError)
            {
                return new CommandResponse(new List<IValidationResult>
                {
                    new ValidationResult(response.ErrorDescription?.Replace("_", " ") ?? response.Error),
                });
            }

            // The user-info endpoint is queried with the new access token, and its claims fill the
            // profile fields below.
            var userInfoResponse = await client.GetUserInfoAsync(new UserInfoRequest
            {
                Address = discovery.UserInfoEndpoint,
                ClientId = identityServerConfig.Client,
                Token = response.AccessToken,
                Content = null,
            });

            // Without the user's claims there is no account to store, so a failed call is refused
            // like a token error.
            if (userInfoResponse.IsError)
            {
                return new CommandResponse(new List<IValidationResult>
                {
                    new ValidationResult(userInfoResponse.Error),
                });
            }

            var firstName = userInfoResponse.Claims.FirstOrDefault(x => x.Type == "given_name")?.Value ??
                            string.Empty;
            var lastName = userInfoResponse.Claims.FirstOrDefault(x => x.Type == "family_name")?.Value ??
                           string.Empty;
            var email = userInfoResponse.Claims.FirstOrDefault(x => x.Type == "email")?.Value ?? string.Empty;
            var roles = userInfoResponse.Claims
                .Where(x => x.Type == ClaimTypes.Role)
                .Select(x => x.Value)
                .ToList();
            var sessionId = userInfoResponse.Claims.FirstOrDefault(x => x.Type == "sid")?.Value ?? string.Empty;
            var id = userInfoResponse.Claims.FirstOrDefault(x => x.Type == "sub")?.Value ?? string.Empty;

            // Here the username is the subject id, and the expiry is computed locally from
            // ExpiresIn; for example, 3600 gives one hour after now, converted to UTC.
            var account = new AccountModel
            {
                Username = id,
                Claims =
                {
                    new Claim("access_token", response.AccessToken),
                    new Claim("refresh_token", response.RefreshToken ?? "none"),
                    new Claim("expiry", DateTimeOffset.Now
                        .AddSeconds(response.ExpiresIn)
                        .ToUniversalTime()
                        .ToString(CultureInfo.InvariantCulture)),
                    new Claim("id_token", response.IdentityToken ?? string.Empty),
                    new Claim("full_name", firstName + " " + lastName),
                    new Claim("given_name", firstName),
                    new Claim("family_name", lastName),
                    new Claim("email", email),
                    new Claim("id", id),
                    new Claim("sid", sessionId),
                    new Claim("flow", "password"),
                    new Claim("roles", JsonConvert.SerializeObject(roles)),
                },
            };

            // Entries with null values are skipped because a Claim cannot hold a null value; each
            // remaining key and value becomes a claim.
            command.Properties
                .Where(p => p.Value != null)
                .ForEach(x => account.Claims.Add(new Claim(x.Key, x.Value)));

            // Providers see the account including the command properties added above.
            await _accountClaimsProviders.ForEachAsync(async accountClaimsProvider =>
                (await accountClaimsProvider
                    .GetAccountClaimsAsync(account)).ForEach(claim =>
                {
                    account.Claims.Add(claim);
                }));

            var signInEvent = new SignInEvent { Account = account };

            // The store handler runs first, then the event goes to the other subscribers.
            var storeTokenHandler = new AccountStoreTokenHandler(_configuration, _eventDispatcher);
            await storeTokenHandler.HandleAsync(signInEvent);

            await _eventDispatcher.RaiseEventAsync(signInEvent);

            return new CommandResponse();
        }
    }
}
