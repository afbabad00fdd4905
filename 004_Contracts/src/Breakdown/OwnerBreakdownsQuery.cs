/*
 * Two paged queries share Mobile, LastUpdatedSince and CompanyId. Only OwnerBreakdownsQuery adds
 * UpdateDistanceETA, a nullable bool that can be true, false or unset.
 */
using System;
using Common.Queries;

namespace Contracts.Breakdown
{
    public class OwnerBreakdownsQuery: PagedQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public bool Mobile { get; set; }
        public string CompanyId { get; set; }
        public bool? UpdateDistanceETA { get; set; }
    }

    /// <summary>
    /// Has the same members as OwnerBreakdownsQuery minus UpdateDistanceETA, and is not derived
    /// from it.
    /// </summary>
    public class OfflineOwnerBreakdownsQuery : PagedQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public bool Mobile { get; set; }
        public string CompanyId { get; set; }
    }
}
