/*
 * Paged text query narrowed by PleaseCallId and a nullable LastUpdatedSince.
 */
using System;
using Common.Queries;

namespace Contracts.PleaseCallNote
{
    public class GetPleaseCallNotesQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string PleaseCallId { get; set; }
    }
}
