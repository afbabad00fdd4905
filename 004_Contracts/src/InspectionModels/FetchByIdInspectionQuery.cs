/*
 * Request to fetch inspection data by identity, optionally narrowed by a last-updated time.
 */
using System;
using Common.Data;


namespace Contracts.InspectionModels
{
    public class FetchByIdInspectionQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
