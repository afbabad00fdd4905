/*
 * Same shape as GetBreakdownImageryQuery: IdentityModel<string> plus an optional LastUpdatedSince.
 */
using System;
using Common.Data;

namespace Contracts.Breakdown
{
    public class GetMechanicImagesQuery: IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
