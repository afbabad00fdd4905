/*
 * Inherited identity members plus one nullable LastUpdatedSince cut-off.
 */
using System;
using Common.Data;

namespace Contracts.Panics
{
    public class PanicPollQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

    }
}
