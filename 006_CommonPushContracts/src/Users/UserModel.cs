/*
 * Holds a user's name, string id and email address, without any base type.
 */
using Common.Data;

namespace Common.Push.Contracts.Users
{
    public class UserModel
    {
        public string UserName { get; set; }
        public string Id { get; set; }
        public string EmailAddress { get; set; }
    }
}
