/*
 * Carries an optional last-updated time, a CompanyName and an Assigned flag alongside the
 * inherited identity.
 */
using Common.Data;
using Common.Queries;
using System;

namespace Contracts.BreakdownSuppliers
{
    public class SearchBreakdownSupplierCompanysQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string CompanyName { get; set; }
        public bool Assigned { get; set; }
    }
}
