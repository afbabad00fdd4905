/*
 * Models a mechanic assigned to an InspectionBreakdown. InspectionMechanic holds status, timing,
 * distance, geofence and golden-hour fields. InspectionMechanicBreakdownViewModel extends it with
 * the last audit entry, note views and a license disk. InspectionBreakdownMechanicLicenseDisk
 * stores a disk image and links back to its mechanic, so the view model and the disk reference
 * each other.
 */
using System;
using System.Collections.Generic;
using Contracts.BreakdownActions;
using Contracts.BreakdownMechanics;
using Contracts.Breakdown;
using Contracts.Mechanics;
using Contracts.InspectionModels.Inspectionbreakdowns;
using Contracts.InspectionModels.InspectionBreakdownNotes;
using Common.Data;

namespace Contracts.InspectionModels.InspectionMechanics
{
    public class InspectionMechanic : IdentityModel<string>, ILastModifiedOn
    {
        public bool NonAppMechanic { get; set; }
        public virtual InspectionBreakdown InspectionBreakdownModel { get; set; }
        public virtual MechanicModel MechanicModel { get; set; }
        public BreakdownStatusMechanic Status { get; set; }
        public DateTimeOffset UpdateDateTime { get; set; }
        public DateTimeOffset StatusChangeDateTime { get; set; }
        /// <summary>
        /// These DateTimeOffset fields are non-nullable, so an unset one holds
        /// default(DateTimeOffset), year 1 at zero offset, rather than null.
        /// </summary>
        public DateTimeOffset GeoFenceBrokenDateTime { get; set; }
        public DateTimeOffset EnRouteGeoFenceBrokenDateTime { get; set; }
        public bool EnrouteGeoFenceBroken { get; set; }
        public string Description { get; set; }
        public string ETA { get; set; }
        public string Distance { get; set; }
        /// <summary>
        /// OriginalDistance is an int while Distance is a string, so comparing the two requires
        /// parsing Distance first.
        /// </summary>
        public int OriginalDistance { get; set; }
        public bool GeoFenceBroken { get; set; }
        public bool Notified { get; set; }
        /// <summary>
        /// This second count is stored separately from GeoFenceBrokenDateTime, and nothing in this
        /// type derives one from the other.
        /// </summary>
        public int GeoFenceBrokenSeconds { get; set; }
        /// <summary>
        /// Images has no initializer, so it is null until assigned.
        /// </summary>
        public virtual List<InspectionMechanicImagery> Images { get; set; }
        // the registration number of the truck the mechanic closed the break for
        public string RegistrationNumber { get; set; }
        // MC this mechanic works for
        public string Vehicle { get; set; }
        public bool FirstGoldenHour { get; set; }
        public bool SecondGoldenHour { get; set; }
        /// <summary>
        /// These duration strings pair with the FirstGoldenHour and SecondGoldenHour flags above.
        /// </summary>
        public string FGHDuration { get; set; }
        public string SGHDuration { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }

    public class InspectionMechanicBreakdownViewModel : InspectionMechanic
    {
        public AuditModel LastInteraction { get; set; }
        /// <summary>
        /// Notes uses the view type rather than InspectionBreakdownNote, so each entry can carry
        /// the extra view fields.
        /// </summary>
        public virtual List<Contracts.InspectionModels.InspectionBreakdownNotes.InspectionBreakdownNoteViewModel> Notes { get; set; }
        public virtual InspectionBreakdownMechanicLicenseDisk BreakdownMechanicLicenseDisk { get; set; }
    }

    public class InspectionBreakdownMechanicLicenseDisk : IdentityModel<string>, ILastModifiedOn
    {
        /// <summary>
        /// Typed as the base InspectionMechanic, so it can hold either a plain mechanic or the view
        /// model.
        /// </summary>
        public InspectionMechanic BreakdownMechanicModel { get; set; }
        public string Image { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
