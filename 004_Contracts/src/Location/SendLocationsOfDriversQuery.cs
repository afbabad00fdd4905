/*
 * Request to send driver locations, optionally limited by a last-updated time.
 */
using System;
namespace Contracts.Location
{
    public class SendLocationsOfDriversQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
