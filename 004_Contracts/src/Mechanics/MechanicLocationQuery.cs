/*
 * Request for one mechanic's location, optionally limited by a last-updated time.
 */
using System;
namespace Contracts.Mechanics
{
    public class MechanicLocationQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string MechanicId { get; set; }
    }
}
