/*
 * Adds only an optional LastUpdatedSince time to the inherited identity.
 */
using Common.Data;
using System;

namespace Contracts.InspectionContracts.InspectionBreakdownImages
{
    public class GetInspectionBreakdownImageryQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
