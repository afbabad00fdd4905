/*
 * Extends PagedWithTextQuery with an optional last-updated time, an int Type and a string
 * CompanyId.
 */
using Common.Queries;
using System;

namespace Contracts.InspectionContracts.InspectionModel
{
    public class SearchInspectionQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        public int Type { get; set; }

        public string CompanyId { get; set; }
    }
}
