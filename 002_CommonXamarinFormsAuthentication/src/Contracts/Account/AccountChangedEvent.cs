/*
 * Pairs the previous and the new account so that handlers can compare them when the account
 * changes.
 */
using Common.Contracts.Accounts;

namespace Common.Xamarin.Forms.Authentication.Contracts.Account
{
    public class AccountChangedEvent
    {
        public AccountModel OldAccount { get; set; }

        public AccountModel NewAccount { get; set; }
    }
}
