/*
 * Has no members of its own beyond what IdentityModel<string> supplies.
 */
using Common.Data;

namespace Contracts.Owners
{
    public class SendOwnerInviteCommand : IdentityModel<string>
    {

    }
}
