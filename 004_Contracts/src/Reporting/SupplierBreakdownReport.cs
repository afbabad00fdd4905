/*
 * Holds one breakdown's company, supplier, mechanic, description and location, two
 * BreakdownMechanicModel lists, and one non-nullable DateTimeOffset per stage from acceptance to
 * resolution. A stage never reached keeps default(DateTimeOffset), so code reading it must test
 * for that value rather than null. TotalTime is a string, not a TimeSpan, so durations must be
 * parsed before arithmetic.
 */
using System;
using System.Collections.Generic;
using Contracts.BreakdownMechanics;

namespace Contracts.Reporting
{
    public class SupplierBreakdownReport
    {
        /// <summary>
        /// GeoFenceMechanics, mechanicModels, EnrouteBoolGeo and EnRouteGeoFenceBroken have no
        /// matching member in SupplierBreakdownReportModel.
        /// </summary>
        public List<BreakdownMechanicModel> GeoFenceMechanics { get; set; }
        public string BreakdownReference { get; set; }
        public string Company { get; set; }
        public string Supplier { get; set; }
        public bool EnrouteBoolGeo { get; set; }
        public string TypeOfBreakdown { get; set; }
        public string BreakdownDescription { get; set; }
        public string Location { get; set; }
        public List<BreakdownMechanicModel> mechanicModels { get; set; }
        public string MechanicAssigned { get; set; }
        public DateTimeOffset EnRoute { get; set; }
        public DateTimeOffset Accepted { get; set; }
        public DateTimeOffset WorkshopRepair { get; set; }
        public DateTimeOffset OnSite { get; set; }
        public DateTimeOffset AssessingFault { get; set; }
        public DateTimeOffset BusyRepairing { get; set; }
        public DateTimeOffset ArrangingTowTruck { get; set; }
        public DateTimeOffset Resolved { get; set; }
        public DateTimeOffset CreatedTimeStamp { get; set; }
        public DateTimeOffset AllocatedTimeStamp { get; set; }
        public DateTimeOffset ClosedTimeStamp { get; set; }
        public DateTimeOffset GeoFenceBroken { get; set; }
        public DateTimeOffset EnRouteGeoFenceBroken { get; set; }
        public string VinNumber { get; set; }
        public string TotalTime { get; set; }
    }
}
