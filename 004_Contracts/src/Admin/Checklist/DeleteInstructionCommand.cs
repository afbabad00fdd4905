/*
 * Command to delete an instruction, also naming its checklist by ChecklistId or Checklist.
 */
using Common.Data;

namespace Contracts.Admin.Checklist
{
    public class DeleteInstructionCommand:IdentityModel<string>
    {
        public Checklist Checklist { get; set; }
        public string ChecklistId { get; set; }
    }
}
