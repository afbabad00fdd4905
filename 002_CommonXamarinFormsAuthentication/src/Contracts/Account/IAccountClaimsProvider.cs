/*
 * Supplies extra claims for an account; both sign-in handlers append each provider's claims to the
 * account.
 */
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Common.Contracts.Accounts;

namespace Common.Xamarin.Forms.Authentication.Contracts.Account
{
    public interface IAccountClaimsProvider
    {
        Task<IEnumerable<Claim>> GetAccountClaimsAsync(AccountModel account);
    }
}
