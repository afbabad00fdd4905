/*
 * Query object whose only input is an optional cutoff time, LastUpdatedSince.
 */
namespace Contracts.Norvelin
{
    using System;

    public class GetNorvelinAuthorizationQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
