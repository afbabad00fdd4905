/*
 * A paged text query with an optional LastUpdatedSince and separate Registration and Name strings.
 */
using System;
using Common.Queries;

namespace Contracts.Breakdown
{
    public class SearchBreakdownQuery: PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string Registration { get; set; }
        public string Name { get; set; }
    }
}
