/*
 * Paged mechanic search with a supplier id, optionally limited by a last-updated time.
 */
using Common.Queries;
using System;

namespace Contracts.Mechanics
{
    public class SearchMechanicQuery : PagedWithTextQuery
    {

        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string SupplierId { get; set; }
    }
}
