/*
 * An empty sign-in command type that carries no data.
 */
namespace Common.Xamarin.Forms.Authentication.Contracts.SignIn
{
    public class SignInCommand
    {
    }
}
