/*
 * Stored form of a supplier breakdown report with a BreakdownId, the same stage timestamps and the
 * soft-delete and modification fields. It lacks SupplierBreakdownReport's mechanic lists,
 * EnrouteBoolGeo and EnRouteGeoFenceBroken, and names its workshop stage WorkShopRepar where the
 * other says WorkshopRepair, so matching members by name will not pair those two.
 */
using System;
using Common.Data;

namespace Contracts.Reporting
{
    public class SupplierBreakdownReportModel : IdentityModel<string>, ILastModifiedOn
    {
        public string BreakdownReference { get; set; }
        public string Company { get; set; }
        public string Supplier { get; set; }
        public string BreakdownId { get; set; }
        public string TypeOfBreakdown { get; set; }
        public string BreakdownDescription { get; set; }
        public string Location { get; set; }
        public string MechanicAssigned { get; set; }
        /// <summary>
        /// Each stage time is non-nullable, so an unreached stage stores default(DateTimeOffset);
        /// only LastModifiedOn and DeletedOn can be null.
        /// </summary>
        public DateTimeOffset Accepted { get; set; }
        public DateTimeOffset EnRoute { get; set; }
        public DateTimeOffset WorkShopRepar { get; set; }
        public DateTimeOffset OnSite { get; set; }
        public DateTimeOffset AssessingFault { get; set; }
        public DateTimeOffset BusyRepairing { get; set; }
        public DateTimeOffset ArrangingTowTruck { get; set; }
        public DateTimeOffset Resolved { get; set; }
        public DateTimeOffset CreatedTimeStamp { get; set; }
        public DateTimeOffset AllocatedTimeStamp { get; set; }
        public DateTimeOffset ClosedTimeStamp { get; set; }
        public DateTimeOffset GeoFenceBroken { get; set; }
        public string VinNumber { get; set; }
        public string TotalTime { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
