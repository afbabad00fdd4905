using System;

namespace Contracts.drivers
{
    /// <summary>
    /// Asks for one driver's location by identity id.
    /// </summary>
    public class DriverLocationQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        /// <summary>
        /// Identity unique identuifier of driver
        /// </summary>
        public string DriverId { get; set; }
    }
}
