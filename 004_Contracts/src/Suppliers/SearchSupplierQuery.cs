/*
 * Paged text search over suppliers, optionally narrowed by company and change cutoff.
 */
namespace Contracts.Suppliers
{
    using System;

    using Common.Queries;

    public class SearchSupplierQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string CompanyId { get; set; }
    }
}
