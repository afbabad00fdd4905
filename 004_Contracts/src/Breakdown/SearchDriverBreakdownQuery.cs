/*
 * A paged text query with an optional LastUpdatedSince timestamp and nothing more.
 */
using System;
using Common.Queries;


namespace Contracts.Breakdown
{
    public class SearchDriverBreakdownQuery:PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
