/*
 * Adds a PanicId and a nullable LastUpdatedSince to the paged text query.
 */
using System;
using Common.Queries;

namespace Contracts.PanicNotes
{
    public class GetPanicNotesQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        public string PanicId { get; set; }
    }
}
