/*
 * Adds a CompanyType and an optional last-updated time to everything PagedWithTextQuery carries.
 */
using Common.Queries;
using System;

namespace Contracts.Companies
{
    public class CompanyQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public CompanyType CompanyType { get; set; }
    }
}
