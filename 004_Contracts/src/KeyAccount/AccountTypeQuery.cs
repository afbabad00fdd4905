/*
 * Query for account data by identity, with an optional last-updated time and an IsKey flag.
 */
using Common.Data;
using System;

namespace Contracts.KeyAccount
{
    public class AccountTypeQuery : IdentityModel<string>
    {

        public DateTimeOffset? LastUpdatedSince { get; set; }

        public bool IsKey { get; set; }

    }
}
