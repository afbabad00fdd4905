/*
 * Request to send mechanic locations, optionally limited by a last-updated time.
 */
using System;
namespace Contracts.Location
{
    public class SendLocationsOfMechanicsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
