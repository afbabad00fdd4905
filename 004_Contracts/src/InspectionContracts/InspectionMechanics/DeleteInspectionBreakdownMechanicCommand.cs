/*
 * Declares no members, so it carries only what IdentityModel<string> provides.
 */
using Common.Data;
namespace Contracts.InspectionContracts.InspectionMechanics
{
    public class DeleteInspectionBreakdownMechanicCommand : IdentityModel<string>
    {
    }
}
