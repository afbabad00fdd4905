/*
 * Command identifying a mechanic to delete; it adds no members.
 */
using Common.Data;

namespace Contracts.Mechanics
{
    public class DeleteMechanicCommand : IdentityModel<string>
    {
    }
}
