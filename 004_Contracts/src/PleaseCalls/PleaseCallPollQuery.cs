/*
 * Inherited identity plus a nullable LastUpdatedSince filter.
 */
using System;
using Common.Data;

namespace Contracts.PleaseCalls
{
    public class PleaseCallPollQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

    }
}
