/*
 * Like the other task searches, it carries only a nullable LastUpdatedSince.
 */
using System;

namespace Contracts.Admin.Task
{
    public class SearchPanicTasksQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
