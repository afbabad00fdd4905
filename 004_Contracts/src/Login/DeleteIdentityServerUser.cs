/*
 * Command identifying a login user to delete; it adds no members to its base.
 */
using Common.Data;

namespace Contracts.Login
{
    public class DeleteIdentityServerUser : IdentityModel<string>
    {
    }
}
