/*
 * Defines the breakdown record and its image and licence-disk companions. BreakdownModel is a flat
 * set of vehicle, driver, trailer, quote, note and status fields, with links to the owner, driver,
 * creating and modifying users, Imagery and BreakdownNotes. MobileBreakdown extends it with
 * supplier, owner-company, mechanic and inspection data, and two further subclasses add nothing.
 * Imagery and DriverLicenseDisk point back to a BreakdownModel, while BreakdownModel.Imagery
 * points forward, so each side of that link is set separately. The classes hold no logic beyond
 * property defaults.
 */
using System;
using System.Collections.Generic;
using Common.Data;
using Contracts.BreakdownMechanics;
using Contracts.BreakdownNotes;
using Contracts.Companies;
using Contracts.drivers;
using Contracts.InspectionModels.InspectionBreakdownImages;
using Contracts.InspectionModels.InspectionBreakdownNotes;
using Contracts.InspectionModels.InspectionMechanics;
using Contracts.InspectionModels.Inspectionbreakdowns;
using Contracts.Owners;
using Contracts.Users;

namespace Contracts.Breakdown
{
    /// <summary>
    /// Implements IUserTrackingInfo and ILastModifiedOn. The users are held in CreatedUserModel and
    /// ModifiedUserModel, and the times in CreatedOn, LastModifiedOn and ModifiedDateTime.
    /// </summary>
    public class BreakdownModel: IdentityModel<string> ,  IUserTrackingInfo, ILastModifiedOn
    {
        public int ControllerUpdates { get; set; }
        public string CompanyInitiator { get; set; }
        public string InitiatorCell { get; set; }
        public string InitiatorName { get; set; }
        public string InitiatorRole { get; set; }
        public string BreakdownReference { get; set; }
        public virtual Contracts.Owners.OwnerModel OwnerModel { get; set; }
        public virtual Contracts.drivers.DriverModel DriverModel { get; set; }
        public string RegistrationNumber { get; set; }
        public bool FollowUp { get; set; }
        /// <summary>
        /// FollowUpTimeMin, FollowUpDateTime and FollowUpNote sit beside the FollowUp flag, but
        /// nothing in the class ties them to it. A fresh object has FollowUp false and
        /// FollowUpDateTime at default(DateTimeOffset).
        /// </summary>
        public int FollowUpTimeMin { get; set; }
        public DateTimeOffset FollowUpDateTime { get; set; }
        public string DriverAlias { get; set; }
        public string DriverCell { get; set; }
        public string FleetNumber { get; set; }
        public string OrderNumber { get; set; }
        public bool Queried { get; set; }
        public string Vehicle { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string Year { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// FullLastNote and LastNote are two separate strings, and nothing in the class derives one
        /// from the other.
        /// </summary>
        public string FullLastNote { get; set; }
        public string VehicleLoad { get; set; }
        public string AttendingMechanic { get; set; }
        public string RequestReference { get; set; }
        public string LastAssignedCompany { get; set; }
        public BreakdownType BreakdownType { get; set; }
        public BreakdownStatus BreakdownStatus { get; set; }

        public virtual List<Imagery> Imagery { get; set; }
        public DateTimeOffset  DateTimeOffset { get; set; }
        public string Duration { get; set; }
        public int Counter { get; set; }
        /// <summary>
        /// GeoFence is a single int, while BreakdownReferenceModel splits geofence data into
        /// GeoFenceBroken and GeoFenceSeconds.
        /// </summary>
        public int  GeoFence{ get; set; }
        public virtual List<BreakdownNote> BreakdownNotes { get; set; }
        public bool NewUpdate { get; set; }
        public UserModel CreatedUserModel { get; set; }
        public UserModel ModifiedUserModel { get; set; }
        /// <summary>
        /// ClosedDateTime and AllocatedTimeStamp are non-nullable. Until assigned, they hold
        /// DateTimeOffset.MinValue, so "not yet" cannot be read as null.
        /// </summary>
        public  DateTimeOffset ClosedDateTime { get; set; }
        public  DateTimeOffset AllocatedTimeStamp { get; set; }
        public bool BlinkNewUpdate { get; set; }
        /// <summary>
        /// Latitude and Longitude are strings, so they carry text, not numbers.
        /// </summary>
        public  string Latitude { get; set; }
        public  string Longitude { get; set; }
        public string VinNumber { get; set; }
        public string BreakdownAddress { get; set; }
        public string CaseNumber { get; set; }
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
        public string Emails { get; set; }
        public bool DriverUpdates { get; set; }
        public bool ReportCreated { get; set; }
        public bool SupplierReportCreated { get; set; }
        public bool ResolutionReportCreated { get; set; }
        public string LastInteraction { get; set; }
        public string LastInteractionName { get; set; }
        public DateTimeOffset LastInteractionDate { get; set; }
        public string FollowUpNote { get; set; }

        public string LastNote { get; set; }
        /// <summary>
        /// The 2hr, 4hr and 6hr flags are independent bools, and setting one does not set the
        /// others.
        /// </summary>
        public bool UrgentNotification2hrSent { get; set; }
        public bool UrgentNotification4hrSent { get; set; }
        public bool UrgentNotification6hrSent { get; set; }
        /// <summary>
        /// Set to the machine's local time when the object is constructed, not when it is saved or
        /// changed. DateTimeOffset.Now still names the static type member, even though the class
        /// has a property called DateTimeOffset, because C# lets a member lookup fall back to the
        /// type of the same name.
        /// </summary>
        public DateTimeOffset ModifiedDateTime { get; set; }= DateTimeOffset.Now;
        /// <summary>
        /// Nullable, unlike ModifiedDateTime, so a record never modified can hold null here.
        /// </summary>
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
        /// <summary>
        /// Defaults to an empty string, so a fresh object has a non-null AssignedUser.
        /// </summary>
        public string AssignedUser { get; set; } = "";

        public string TrailerReg { get; set; }
        public string TrailerVin { get; set; }
        public string TrailerFleetNumber { get; set; }
        public string TrailerVehicle { get; set; }

        /// <summary>
        /// The Trailer flag and the Trailer* strings are independent, and nothing here clears the
        /// strings when the flag is false.
        /// </summary>
        public bool Trailer { get; set; }
        public string TrailerMake { get; set; }
        public string TrailerModel { get; set; }
        public string TrailerYear { get; set; }
}

    /// <summary>
    /// Adds supplier and owner companies, mechanic details, licence disks, inspection status and
    /// images, a ShareUri and note view models to BreakdownModel.
    /// </summary>
    public class MobileBreakdown : BreakdownModel
    {
        public bool IgnoreCalcs { get; set; }

        public virtual Company SupplierCompany { get; set; }
        public virtual Company OwnerCompany { get; set; }
        public bool UserHead { get; set; }
        /// <summary>
        /// Mechanic, DriverLicenseDisk and InspectionMechanic start as new empty objects, so they
        /// are non-null on a fresh MobileBreakdown. InspectionLicenseDisk, SupplierCompany,
        /// OwnerCompany, SupplierModel and MechanicModel start null.
        /// </summary>
        public virtual BreakdownMechanicModel  Mechanic { get; set; } = new BreakdownMechanicModel();
        public virtual DriverLicenseDisk DriverLicenseDisk { get; set; } =  new DriverLicenseDisk();
        public InspectionLicenseDisk InspectionLicenseDisk { get; set; }
        public virtual  InspectionMechanic InspectionMechanic { get; set; } = new InspectionMechanic();
         public  Contracts.InspectionModels.Enums.InspectionBreakdownStatus InspectionBreakdownStatus { get; set; }
        public List<InspectionBreakdownImagery> InspectionBreakdownImageries { get; set; }
        public bool InspectionBreakdown { get; set; }
        public string ShareUri { get; set; }

        public Contracts.Suppliers.SupplierModel SupplierModel { get; set; }
        public  Contracts.Mechanics.MechanicModel MechanicModel { get; set; }
        public List<InspectionBreakdownNoteViewModel> InspectionBreakdownNoteViewModels { get; set; }

        /// <summary>
        /// Starts as an empty list, while InspectionBreakdownNoteViewModels and
        /// InspectionBreakdownImageries start null.
        /// </summary>
        public virtual List<BreakdownNoteViewModel> BreakdownNoteViewModels { get; set; } = new List<BreakdownNoteViewModel>();

    }

    /// <summary>
    /// Adds nothing to MobileBreakdown and is a distinct type with identical members.
    /// </summary>
    public class AssignedCompanyBreakdowns: MobileBreakdown
    {
        

    }

    /// <summary>
    /// Also adds nothing to MobileBreakdown, so it differs from AssignedCompanyBreakdowns only as a
    /// type.
    /// </summary>
    public class InspectionMobileBreakdown : MobileBreakdown
    {
       
    }

    /// <summary>
    /// One image on a breakdown, with a back-reference to its BreakdownModel. Adding it to
    /// BreakdownModel.Imagery does not set Breakdown.
    /// </summary>
    public class Imagery : IdentityModel<string>, ILastModifiedOn
    {
        public BreakdownModel Breakdown { get; set; }
        public string Image { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }

    }

    /// <summary>
    /// Has the same image and timestamp fields as Imagery but no Breakdown link.
    /// </summary>
    public class ImageryModel : IdentityModel<string>, ILastModifiedOn
    {
        public string Image { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }


    }

    /// <summary>
    /// Has the same shape as Imagery, an Image string with a Breakdown back-reference and
    /// timestamps.
    /// </summary>
    public class DriverLicenseDisk : IdentityModel<string>, ILastModifiedOn
    {
        public BreakdownModel Breakdown { get; set; }
        public string Image { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
}


    /// <summary>
    /// An image tied to a BreakdownMechanicModel instead of to a breakdown.
    /// </summary>
    public class MechanicImagery : IdentityModel<string>, ILastModifiedOn
    {
        public BreakdownMechanicModel BreakdownMechanicModel { get; set; }
        public string Image { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }

    }

    /// <summary>
    /// The property named BreakdownMechanicModel is typed InspectionMechanic here.
    /// </summary>
    public class InspectionMechanicImagery : IdentityModel<string>, ILastModifiedOn
    {
        public InspectionMechanic BreakdownMechanicModel { get; set; }
        public string Image { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }

    }
}
