/*
 * A paged text query narrowed by a BreakdownId and an InspectionBreakdown flag.
 */
using Common.Queries;

namespace Contracts.Breakdown
{
    public class GetDriverLicenseDisk : PagedWithTextQuery
    {
        public string BreakdownId { get; set; }
        public bool InspectionBreakdown { get; set; }
    }
}
