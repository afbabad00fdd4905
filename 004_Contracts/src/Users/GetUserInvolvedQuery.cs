/*
 * Query whose only input is an optional LastUpdatedSince cutoff.
 */
namespace Contracts.Users
{
    using System;

    public class GetUserInvolvedQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
