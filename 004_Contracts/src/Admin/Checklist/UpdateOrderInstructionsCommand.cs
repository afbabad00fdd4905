/*
 * Pairs an instruction Id with its new Order value.
 */
namespace Contracts.Admin.Checklist
{
    public class UpdateOrderInstructionsCommand
    {
       public string Id { get; set; } 
       public int Order { get; set; }
    }
}
