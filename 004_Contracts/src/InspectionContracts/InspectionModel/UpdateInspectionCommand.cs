/*
 * Declares no members, so it carries only what IdentityModel<string> provides.
 */
using Common.Data;

namespace Contracts.InspectionContracts.InspectionModel
{
    public class UpdateInspectionCommand : IdentityModel<string>
    {
    }
}
