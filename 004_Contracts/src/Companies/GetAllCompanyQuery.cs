/*
 * Extends PagedWithTextQuery with an optional last-updated time and separate Supplier and Owner
 * flags, both false by default.
 */
using Common.Queries;
using System;

namespace Contracts.Companies
{
    public class GetAllCompanyQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public bool Supplier { get; set; }
        public bool Owner { get; set; }
    }
}
