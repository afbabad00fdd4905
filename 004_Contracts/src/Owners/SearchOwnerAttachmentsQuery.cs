/*
 * Pairs an OwnerId with an optional, nullable LastUpdatedSince cut-off.
 */
using System;

namespace Contracts.Owners
{
    public class SearchOwnerAttachmentsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string OwnerId { get; set; }
    }
}
