/*
 * An empty marker event; the hybrid sign-in handler only records that it occurred.
 */
namespace Common.Xamarin.Forms.Authentication.Contracts.SignOut
{
    public class SignOutEvent
    {
    }
}
