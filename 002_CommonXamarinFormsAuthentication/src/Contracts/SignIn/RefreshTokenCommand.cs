/*
 * Carries an optional account; the hybrid handler dispatches it with none set.
 */
using Common.Contracts.Accounts;

namespace Common.Xamarin.Forms.Authentication.Contracts.SignIn
{
    public class RefreshTokenCommand
    {
        public AccountModel Account { get; set; }
    }
}
