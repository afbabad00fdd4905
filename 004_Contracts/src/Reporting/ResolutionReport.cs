/*
 * Read model for a breakdown's resolution, linked by BreakdownId and BreakdownReference and naming
 * the supplier, mechanic, owner and driver. It records creation, allocation, closing and geofence
 * times. It then keeps a separate resolution time for each of the mechanic, the driver and the
 * responder.
 */
namespace Contracts.Reporting
{
    using System;

    using Common.Data;

    /// <summary>
    /// The resolution report.
    /// </summary>
    public class ResolutionReport : IdentityModel<string>, ILastModifiedOn
    {
        public string BreakdownId { get; set; }

        public string BreakdownReference { get; set; }

        public string SupplierCompany { get; set; }

        public string Supplier { get; set; }

        public string Mechanic { get; set; }

        public string OwnerCompany { get; set; }

        public string Owner { get; set; }

        public string Driver { get; set; }

        public string TypeOfBreakdown { get; set; }

        public string BreakdownDescription { get; set; }

        public DateTimeOffset CreatedTimeStamp { get; set; }

        public DateTimeOffset AllocatedTimeStamp { get; set; }

        public DateTimeOffset ClosedTimeStamp { get; set; }

        public DateTimeOffset GeoFenceBroken { get; set; }

        /// <summary>
        /// Text rather than a TimeSpan, as in BreakdownReport.
        /// </summary>
        public string TotalTime { get; set; }

        public DateTimeOffset MechanicResolution { get; set; }

        public DateTimeOffset DriverResolution { get; set; }

        /// <summary>
        /// All these times are non-nullable, so a party that never resolved the breakdown shows
        /// DateTimeOffset.MinValue rather than null.
        /// </summary>
        public DateTimeOffset ResponderResolution { get; set; }

        public DateTimeOffset LastNoteDate { get; set; }

        public string VinNumber { get; set; }

        public bool Queried { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }

        public bool Deleted { get; set; }

        public DateTimeOffset? DeletedOn { get; set; }

        public DateTimeOffset CreatedOn { get; set; }
    }
}
