/*
 * Raised after sign-in with the built account, once the store handler has run.
 */
using Common.Contracts.Accounts;

namespace Common.Xamarin.Forms.Authentication.Contracts.SignIn
{
    public class SignInEvent
    {
        public AccountModel Account { get; set; }
    }
}
