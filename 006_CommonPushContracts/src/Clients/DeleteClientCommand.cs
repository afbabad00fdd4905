/*
 * Declares a delete-client command type with no members beyond those of IdentityModel<string>.
 */
using Common.Data;

namespace Common.Push.Contracts.Clients
{
    public class DeleteClientCommand : IdentityModel<string>
    {
    }
}
