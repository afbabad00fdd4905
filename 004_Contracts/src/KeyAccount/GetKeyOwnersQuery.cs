/*
 * Paged text search over key owners, optionally limited by a last-updated time.
 */
using Common.Queries;
using System;

namespace Contracts.KeyAccount
{
    public class GetKeyOwnersQuery : PagedWithTextQuery
    {

        public DateTimeOffset? LastUpdatedSince { get; set; }

    }
}
