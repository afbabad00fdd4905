/*
 * Request for distance and ETA figures around one breakdown mechanic. It carries whichever
 * mechanic, driver or owner models apply, together with a role and the Web, Type and Reference
 * members.
 */
using System;
using Contracts.drivers;
using Contracts.Mechanics;
using Contracts.Owners;

namespace Contracts.Location
{
    public class GetDistanceEtaQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        public string BreakdownMechanicId { get; set; }

        public MechanicModel MechanicModel { get; set; }

        public DriverModel DriverModel { get; set; }

        public OwnerModel OwnerModel { get; set; }

        /// <summary>
        /// Holds a MechanicModel, not a DriverModel.
        /// </summary>
        public MechanicModel MechanicDriverModel { get; set; }

        public string Role { get; set; }

        public bool Web { get; set; }
        public string Type { get; set; }
        public string Reference { get; set; }
    }
}
