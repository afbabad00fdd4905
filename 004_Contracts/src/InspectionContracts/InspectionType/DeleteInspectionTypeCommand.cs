/*
 * Command with no members of its own; it carries only what IdentityModel<string> provides.
 */
using Common.Data;

namespace Contracts.InspectionContracts.InspectionType
{
    public class DeleteInspectionTypeCommand : IdentityModel<string>
    {
    }
}
