/*
 * An empty command that starts browser sign-in and needs no input data.
 */
namespace Common.Xamarin.Forms.Authentication.Contracts.SignIn
{
    public class SignInWithHybridCommand
    {
    }
}
