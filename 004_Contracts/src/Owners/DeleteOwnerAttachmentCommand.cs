/*
 * Adds no members; everything it carries comes from IdentityModel<string>.
 */
using Common.Data;

namespace Contracts.Owners
{
    public class DeleteOwnerAttachmentCommand : IdentityModel<string>
    {

    }
}
