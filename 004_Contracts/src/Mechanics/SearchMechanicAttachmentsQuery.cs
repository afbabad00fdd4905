/*
 * Request for one mechanic's attachments, optionally limited by a last-updated time.
 */
using System;

namespace Contracts.Mechanics
{
    public class SearchMechanicAttachmentsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string MechanicId { get; set; }
    }
}
