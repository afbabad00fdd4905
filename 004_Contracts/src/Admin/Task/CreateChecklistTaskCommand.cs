/*
 * Asks for a ChecklistTask by string ids. ChecklistId and InstructionId name what ChecklistTask
 * holds as whole Checklist and Instruction objects.
 */
using Common.Data;
using Contracts.Admin.Checklist;

namespace Contracts.Admin.Task
{
    public class CreateChecklistTaskCommand:IdentityModel<string>
    {
        public string ChecklistId { get; set; }
        public bool Completed{ get; set; }
        public bool InspectionBreakdown{ get; set; }
        public string InstructionId { get; set; }
        public string RelatedId { get; set; }
        public EntityType EntityType { get; set; }
    }
}
