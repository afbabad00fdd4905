/*
 * Adds a nullable LastUpdatedSince to the inherited identity members.
 */
using System;
using Common.Data;

namespace Contracts.Panics
{
    public class FetchPanicByIdQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

    }
}
