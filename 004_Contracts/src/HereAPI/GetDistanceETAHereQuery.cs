using Contracts.drivers;
using Contracts.Mechanics;
using Contracts.Owners;
using System;

namespace Contracts.HereAPI
{
    /// <summary>
    /// Input for a distance and arrival-time lookup for a breakdown, with the parties involved.
    /// </summary>
    public class GetDistanceETAHereQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        /// <summary>
        /// This is the Reference number to tract a breakdown
        /// </summary>
        public string Reference { get; set; }
        /// <summary>
        /// Free-form string, so only the handler decides which values are valid.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Identity unique number
        /// </summary>
        public string BreakdownMechanicId { get; set; }

        /// <summary>
        /// Several party models are optional; which ones must be set depends on Role and Type.
        /// </summary>
        public MechanicModel MechanicModel { get; set; }

        public DriverModel DriverModel { get; set; }
        public OwnerModel OwnerModel { get; set; }

        /// <summary>
        /// Uses MechanicModel as its type even though the name refers to a driver.
        /// </summary>
        public MechanicModel MechanicDriverModel { get; set; }
        public string Role { get; set; }
    }
}
