/*
 * Empty command class; its instances carry no data of their own.
 */
namespace Contracts.InspectionContracts.InspectionTemplateItems
{
    public class CreateInspectionTemplateItemCommand
    {
    }
}
