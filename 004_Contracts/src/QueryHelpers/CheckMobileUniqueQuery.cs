/*
 * Carries a MobileNumber with a UserType, alongside the inherited identity and a nullable
 * LastUpdatedSince.
 */
using System;
using Common.Data;

namespace Contracts.QueryHelpers
{
    public class CheckMobileUniqueQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        public string MobileNumber { get; set; }
        public UserType UserType { get; set; }

    }
}
