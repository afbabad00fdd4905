/*
 * Adds an optional LastUpdatedSince to an IdentityModel<string> base, rather than to a paged
 * query.
 */
using System;
using Common.Data;

namespace Contracts.Breakdown
{
    public class GetBreakdownImageryQuery: IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
