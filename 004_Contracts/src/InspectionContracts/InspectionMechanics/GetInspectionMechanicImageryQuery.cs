using Common.Data;
using System;

namespace Contracts.InspectionContracts.InspectionMechanics
{
    /// <summary>
    /// Adds only an optional LastUpdatedSince time to the inherited identity.
    /// </summary>
    public class GetInspectionMechanicImageryQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
