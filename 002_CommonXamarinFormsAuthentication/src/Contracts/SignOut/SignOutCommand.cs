namespace Common.Xamarin.Forms.Authentication.Contracts.SignOut
{
    public class SignOutCommand
    {
    }
}
