/*
 * Command adding an instruction's action, time frame and Order to the checklist named by
 * ChecklistId or Checklist.
 */
using Common.Data;
using System;

namespace Contracts.Admin.Checklist
{
    public class CreateInstructionCommand:IdentityModel<string>
    {
        public string ChecklistId { get; set; }
        public string Action { get; set; }
        public double TimeFrame { get; set; }
        public int Order { get; set; }
        public Checklist Checklist{ get; set; }
    }
}
