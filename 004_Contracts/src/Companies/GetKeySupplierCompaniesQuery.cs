/*
 * Same members as GetKeyOwnerCompaniesQuery: an optional LastUpdatedSince time and an Assigned
 * flag beside the inherited identity.
 */
using Common.Data;
using Common.Queries;
using System;

namespace Contracts.Companies
{
    public class GetKeySupplierCompaniesQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        public bool Assigned { get; set; }
    }
}
