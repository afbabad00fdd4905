/*
 * Adds only an InspectionBreakdown flag, false by default, to IdentityModel<string>.
 */
using Common.Data;
using Contracts.InspectionModels.Inspectionbreakdowns;

namespace Contracts.Breakdown
{
    public class FullResolveBreakDownCommand : IdentityModel<string>
    {
        public bool InspectionBreakdown { get; set; }
    }
}
