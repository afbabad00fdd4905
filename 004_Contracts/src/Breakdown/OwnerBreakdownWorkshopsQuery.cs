/*
 * A paged query with a Mobile flag, an optional LastUpdatedSince and a CompanyId string.
 */
using System;
using Common.Queries;
namespace Contracts.Breakdown

{
    public class OwnerBreakdownWorkshopsQuery: PagedQuery

    {
        public bool Mobile { get; set; }
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string CompanyId { get; set; }

        
    }
}
