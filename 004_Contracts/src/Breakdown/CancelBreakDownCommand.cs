/*
 * Pairs a Description with an InspectionBreakdown flag on an IdentityModel<string> base.
 */
using Common.Data;
using Contracts.InspectionModels.Inspectionbreakdowns;

namespace Contracts.Breakdown
{
    public class CancelBreakDownCommand : IdentityModel<string>
    {
        public string Description { get; set; }
        public bool InspectionBreakdown { get; set; }
    }
}
