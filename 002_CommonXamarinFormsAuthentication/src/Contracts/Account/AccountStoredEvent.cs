/*
 * Carries the account that was stored, for handlers that react to storage.
 */
using Common.Contracts.Accounts;

namespace Common.Xamarin.Forms.Authentication.Contracts.Account
{
    public class AccountStoredEvent
    {
        public AccountModel Account { get; set; }
    }
}
