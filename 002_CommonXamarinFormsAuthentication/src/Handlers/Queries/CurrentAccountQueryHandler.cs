/*
 * Answers who is signed in by reading the first account stored in secure storage under the
 * configured ServiceId, falling back to an empty service id. The same lookup backs an async result
 * for both CurrentAccountQuery and CurrentUserQuery and a synchronous ClaimsPrincipal for
 * ICurrentUserProvider. When no account is stored, each of these returns null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Common.Contracts.Accounts;
using Common.Push.Contracts.Users;
using Common.Queries;
using Common.Security.Claims;
using Common.Xamarin.Forms.Authentication.Handlers.SignIn;
using Microsoft.Extensions.Configuration;

namespace Common.Xamarin.Forms.Authentication.Handlers.Queries
{
    public class CurrentAccountQueryHandler :
        IQueryHandlerAsync<CurrentAccountQuery, AccountModel>,
        IQueryHandlerAsync<CurrentUserQuery, AccountModel>,
        ICurrentUserProvider
    {
        private readonly IConfiguration _configuration;

        public CurrentAccountQueryHandler(
            IConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Builds a new principal on each read. The standard name-identifier and email-address
        /// claims, taken from the account's id and email helpers, come first, followed by every
        /// stored account claim, all in one identity.
        /// </summary>
        public ClaimsPrincipal User
        {
            get
            {
                var account = SecureStorageAccountStore
                    .FindAccountsForService(_configuration.GetValue("ServiceId", string.Empty))
                    .FirstOrDefault()
                    ?.ToAccountModel();

                if (account == null)
                {
                    return null;
                }

                var claims = new List<Claim>
                {
                    new Claim(ClaimTypes.NameIdentifier, account.Id()),
                    new Claim(ClaimTypes.Email, account.Email()),
                };

                claims.AddRange(account.Claims);

                return new ClaimsPrincipal(new ClaimsIdentity[]
                {
                    new ClaimsIdentity(claims),
                });
            }
        }

        public async Task<AccountModel> HandleAsync(CurrentAccountQuery query)
        {
            return (await SecureStorageAccountStore
                .FindAccountsForServiceAsync(_configuration.GetValue("ServiceId", string.Empty)))
                .FirstOrDefault()
                ?.ToAccountModel();
        }

        /// <summary>
        /// Delegates to the CurrentAccountQuery handler so both queries give the same account.
        /// </summary>
        public Task<AccountModel> HandleAsync(CurrentUserQuery query)
        {
            return HandleAsync(new CurrentAccountQuery());
        }
    }
}
