/*
 * Has the same members as AccountTypeQuery but is a distinct type.
 */
using Common.Data;
using System;

namespace Contracts.KeyAccount
{
    public class OfflineAccountTypeQuery : IdentityModel<string>
    {

        public DateTimeOffset? LastUpdatedSince { get; set; }
        public bool IsKey { get; set; }

    }
}
