/*
 * Empty command class with no members; its instances carry no data.
 */
namespace Contracts.InspectionContracts.InspectionTemplates
{
    public class DeleteInspectionTemplateCommand
    {
    }
}
