/*
 * Adds only an optional LastUpdatedSince time to the inherited identity.
 */
using Common.Data;
using System;

namespace Contracts.drivers
{
    public class SearchDriverOwnerQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
