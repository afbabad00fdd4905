/*
 * Holds only a nullable LastUpdatedSince and derives from no paging base.
 */
using System;
using Common.Queries;

namespace Contracts.Admin.Task
{
    public class SearchBreakdownTasksQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
