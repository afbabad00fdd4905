/*
 * Adds an optional LastUpdatedSince time and an Assigned flag to the inherited identity.
 */
using Common.Data;
using System;

namespace Contracts.Companies
{
    public class GetKeyOwnerCompaniesQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public bool Assigned { get; set; }
    }
}
