/*
 * Declares nothing of its own, so only IdentityModel<string> members travel with it.
 */
using Common.Data;

namespace Contracts.Owners
{
    public class DeleteOwnerCommand : IdentityModel<string>
    {

    }
}
