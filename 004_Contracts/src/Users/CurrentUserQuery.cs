/*
 * Query for the current user, whose only input is an optional change cutoff.
 */
using System;

namespace Contracts.Users
{
    public class CurrentUserQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
