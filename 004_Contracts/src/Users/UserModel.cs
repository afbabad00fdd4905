namespace Contracts.Users
{
    /// <summary>
    /// The app's user, the same model the push contracts carry.
    /// </summary>
    public class UserModel : Common.Push.Contracts.Users.UserModel
    {
    }
}
