/*
 * Names a user and a role.
 */
namespace Contracts.Notification
{
    public class UserQuery
    {
        public string UserId { get; set; }
        public string Role { get; set; }
    }
}
