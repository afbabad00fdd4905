/*
 * Extends PagedWithTextQuery with a nullable LastUpdatedSince timestamp and nothing else.
 */
using System;
using Common.Queries;

namespace Contracts.Admin
{
    public class SearchAdminQuery:PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
