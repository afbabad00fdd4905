/*
 * Mirrors CreateBreakdownResolveCommand without the System flag, using a nullable
 * InspectionBreakdownStatus in place of BreakdownStatus.
 */
using Common.Commands;

namespace Contracts.Breakdown
{
    public class CreateInspectionBreakdownResolveCommand
    {
        public string BreakdownId { get; set; }

        public bool Reject { get; set; }

        public bool Cancelled { get; set; }

        public Users.UserModel User { get; set; }
        public  Contracts.InspectionModels.Enums.InspectionBreakdownStatus? InspectionBreakdownStatus { get; set; }
    }
}
