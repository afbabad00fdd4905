/*
 * Extends PagedWithTextQuery with an optional last-updated time and a string OwnerId.
 */
using Common.Queries;
using System;

namespace Contracts.drivers
{
    public class SearchDriverQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        public string OwnerId { get; set; }
    }
}
