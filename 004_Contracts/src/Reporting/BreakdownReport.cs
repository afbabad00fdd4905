/*
 * Flat read model for one breakdown, with owner, driver, vehicle, trailer, mechanic, quote and job
 * details held as strings for reporting. It inherits IdentityModel<string>, implements
 * ILastModifiedOn, and carries its own BreakdownId besides the inherited identity. Checklist tasks
 * and breakdown notes come with it as lists.
 */
namespace Contracts.Reporting
{
    using System;
    using System.Collections.Generic;

    using Common.Data;

    using Contracts.Admin.Task;
    using Contracts.BreakdownNotes;

    /// <summary>
    /// The breakdown report.
    /// </summary>
    public class BreakdownReport : IdentityModel<string>, ILastModifiedOn
    {
        public string BreakdownId { get; set; }

        public string Reference { get; set; }

        public string OwnerCompany { get; set; }

        public string Owner { get; set; }

        public string Driver { get; set; }

        public string TrailerReg { get; set; }

        public string TrailerVin { get; set; }

        public string TrailerFleetNumber { get; set; }

        public string TrailerVehicle { get; set; }

        public string TrailerMake { get; set; }

        public string TrailerModel { get; set; }

        public string TrailerYear { get; set; }

        /// <summary>
        /// Registration of the main vehicle. Trailer identifiers live in the Trailer* fields, and
        /// VinNumber and FleetNumber likewise sit apart from TrailerVin and TrailerFleetNumber.
        /// </summary>
        public string RegNumber { get; set; }

        public string VehicleMake { get; set; }

        public string TypeOfBreakdown { get; set; }

        public string BreakdownDescription { get; set; }

        public string Location { get; set; }

        public string MechanicAssigned { get; set; }

        public string MechanicAssignedStatus { get; set; }

        public DateTimeOffset CreatedTimeStamp { get; set; }

        /// <summary>
        /// Not nullable, so a breakdown with no close time holds DateTimeOffset.MinValue here
        /// rather than null. GeoFenceBroken behaves the same way when no geofence time is set.
        /// </summary>
        public DateTimeOffset ClosedTimeStamp { get; set; }

        public DateTimeOffset GeoFenceBroken { get; set; }

        /// <summary>
        /// Held as text rather than a TimeSpan, so its format is whatever the filling code writes.
        /// </summary>
        public string TotalTime { get; set; }

        public virtual List<ChecklistTask> ChecklistTasks { get; set; }

        public virtual List<BreakdownNoteViewModel> BreakdownNotes { get; set; }

        public string VinNumber { get; set; }

        public bool Queried { get; set; }

        public string FleetNumber { get; set; }

        public string OrderNumber { get; set; }

        public string CaseNumber { get; set; }

        /// <summary>
        /// Held as a string, so any arithmetic on quote values needs parsing first.
        /// </summary>
        public string QuoteValue { get; set; }

        public string ReportedBy { get; set; }

        public string ContactNumber { get; set; }

        public string CompanyName { get; set; }
        public string Warranty { get; set; }
        public string DealershipOfPurchase { get; set; }
        public string BreakdownCategory { get; set; }
        public string BreakdownSubcategory { get; set; }
        public string HandoverNotes { get; set; }
        public string QuoteNumber { get; set; }
        public string JobcardNumber { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
