/*
 * Its one added member is an InspectionBreakdown flag on the IdentityModel<string> base.
 */
using Common.Data;

namespace Contracts.Breakdown
{
    public class ReinstateBreakdownCommand : IdentityModel<string>
    {
        public  bool InspectionBreakdown { get; set; }
    }

} 
