/*
 * Adds only an optional LastUpdatedSince time to the inherited identity.
 */
using Common.Data;
using System;

namespace Contracts.Companies
{
    public class GetCompanyByIdQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
