/*
 * Command with no members of its own, so it carries only what IdentityModel<string> provides.
 */
using Common.Data;

namespace Contracts.InspectionContracts.InspectionModel
{
    public class DeleteInspectionCommand : IdentityModel<string>
    {
    }
}
