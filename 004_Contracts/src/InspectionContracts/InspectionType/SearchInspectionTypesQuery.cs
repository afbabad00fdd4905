/*
 * Paged text query with one added member: an optional LastUpdatedSince timestamp, which is null by
 * default.
 */
using Common.Queries;
using System;

namespace Contracts.InspectionContracts.InspectionType
{
    public class SearchInspectionTypesQuery:PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
