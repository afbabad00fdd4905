/*
 * Adds a nullable LastUpdatedSince time to the inherited identity, so callers may omit it.
 */
using Common.Data;
using Common.Queries;
using System;

namespace Contracts.BreakdownSuppliers
{
    public class DeletedSearchBreakdownSuppliersQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
