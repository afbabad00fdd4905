/*
 * Extends PagedWithTextQuery with a CompanyId and a nullable LastUpdatedSince value.
 */
using System;
using Common.Queries;

namespace Contracts.Owners
{
    public class SearchOwnerQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string CompanyId { get; set; }
    }
}
