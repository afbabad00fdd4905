/*
 * Has no members and no base type, so it carries nothing but its type.
 */
namespace Contracts.InspectionContracts.InspectionBreakdowns
{
    public class DeleteInspectionBreakdownCommand
    {
    }
}
