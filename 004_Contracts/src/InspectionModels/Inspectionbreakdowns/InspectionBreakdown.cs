using Contracts.BreakdownMechanics;
using Contracts.drivers;
using Contracts.Mechanics;
using Contracts.Owners;
using Contracts.Suppliers;
using System;
using System.Collections.Generic;
using Contracts.Users;
using Contracts.InspectionModels.InspectionBreakdownImages;
using Contracts.InspectionModels.InspectionBreakdownNotes;
using Contracts.InspectionModels.Inspections;
using Contracts.InspectionModels.Enums;
using Common.Data;
using Contracts.Breakdown;

namespace Contracts.InspectionModels.Inspectionbreakdowns
{
    /// <summary>
    /// A breakdown raised from an inspection, with its status, notification flags, location and the
    /// notes and images gathered on it.
    /// </summary>
    public class InspectionBreakdown : IdentityModel<string>, ILastModifiedOn
    {
        public string LastAssignedCompany { get; set; }
        /// <summary>
        /// Counts controller updates; together with BlinkNewUpdate and NewUpdate it marks unseen
        /// changes for the UI.
        /// </summary>
        public int ControllerUpdates { get; set; }
        public bool BlinkNewUpdate { get; set; }
        /// <summary>
        /// Has the 2 hour urgent notification been sent?
        /// </summary>
        public bool UrgentNotification2hrSent { get; set; }
        /// <summary>
        /// Has the 4 hour urgent notification been sent?
        /// </summary>
        public bool UrgentNotification4hrSent { get; set; }
        /// <summary>
        /// Has the 6 hour urgent notification been sent?
        /// </summary>
        public bool UrgentNotification6hrSent { get; set; }
        /// <summary>
        /// Breakdown reference number
        /// </summary>
        public string BreakdownReference { get; set; }
        public string RegistrationNumber { get; set; }
        public string FleetNumber { get; set; }
        /// <summary>
        /// Starts empty rather than null, so string operations on it need no null check.
        /// </summary>
        public string VinNumber { get; set; } = "";
        //Called OrderNumber on Driver breakdown form.
        public string OrderNumber { get; set; }
        /// <summary>
        /// Also starts empty, so an unassigned breakdown reads as an empty string, not null.
        /// </summary>
        public string AssignedUser { get; set; } = "";
        public bool Queried { get; set; }
        /// <summary>
        /// Comma separated array of mechanics that have been allocated to the breakdown.
        /// </summary>
        public string Vehicle { get; set; }
        /// <summary>
        /// Has this breakdown been set for a follow up notification?
        /// </summary>
        public bool FollowUp { get; set; }
        /// <summary>
        /// Minutes before the follow-up fires; FollowUpDateTime holds the moment it was set.
        /// </summary>
        public int FollowUpTimeMin { get; set; }
        public DateTimeOffset FollowUpDateTime { get; set; }
        /// <summary>
        /// Truck or Mechanic
        /// </summary>
        public string Role { get; set; }
        /// <summary>
        /// Could be a tag id or a mechanic id. Used for sending push notifications for act and upd
        /// </summary>
        public string RelatedReference { get; set; }
        public string Description { get; set; }
        public BreakdownType BreakdownType { get; set; }
        public InspectionBreakdownStatus InspectionBreakdownStatus { get; set; }
        public virtual List<InspectionBreakdownImagery> Imagery { get; set; }
        public DateTimeOffset CreatedDate { get; set; }
        /// <summary>
        /// The date time offset that'll be used for Redis SortedSet Score (sorting on the Repairs Screen)
        /// </summary>
        public DateTimeOffset ModifiedDateTime { get; set; } = DateTimeOffset.Now;
        /// <summary>
        /// A display string, not a TimeSpan, so it cannot be used in arithmetic without parsing.
        /// </summary>
        public string Duration { get; set; }
        public int Counter { get; set; }
        public int GeoFence { get; set; }
        public virtual List<InspectionBreakdownNote> InspectionBreakdownNotes { get; set; }
        public bool NewUpdate { get; set; }
        public UserModel CreatedUserModel { get; set; }
        public UserModel ModifiedUserModel { get; set; }
        /// <summary>
        /// Not nullable, so an open breakdown holds the default DateTimeOffset here instead of
        /// null.
        /// </summary>
        public DateTimeOffset ClosedDateTime { get; set; }
        public DateTimeOffset AllocatedTimeStamp { get; set; }
        /// <summary>
        /// Coordinates travel as strings; parse them before any distance calculation.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string BreakdownAddress { get; set; }
        public InspectionModel Inspection { get; set; }
        public UserModel UserModel { get; set; }
        // Some assignable case number
        public string CaseNumber { get; set; }
        // the value of the quote, in SA Rands (or whichever currency)
        public string QuoteValue { get; set; }
        // Name of the person reporting the breakdown
        public string ReportedBy { get; set; }
        // Mobile number of the person reporting the breakdown        
        public string ContactNumber { get; set; }
        public string CompanyName { get; set; }
        public string Warranty { get; set; }
        public string DealershipOfPurchase { get; set; }
        public string BreakdownCategory { get; set; }
        public string BreakdownSubcategory { get; set; }
        public string HandoverNotes { get; set; }
        /// <summary>
        /// The reference number of the generated quote
        /// </summary>
        public string QuoteNumber { get; set; }
        /// <summary>
        /// The reference number of the jobcard for this breakdown
        /// </summary>
        public string JobcardNumber { get; set; }
        /// <summary>
        /// Comma separated list of email addresses to use over the default ones
        /// </summary>
        public string Emails { get; set; }
        public string FollowUpNote { get; set; }
        public string LastNote { get; set; }
        public string LastInteraction { get; set; }
        public string LastInteractionName { get; set; }
        public string FullLastNote { get; set; }
        /// <summary>
        /// Not nullable; a breakdown with no interaction yet holds the default value.
        /// </summary>
        public DateTimeOffset LastInteractionDate { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }

    /// <summary>
    /// A license disk image attached to a breakdown.
    /// </summary>
    public class InspectionLicenseDisk : IdentityModel<string>, ILastModifiedOn
    {
        public InspectionBreakdown InspectionBreakdown { get; set; }
        public string Image { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }

    /// <summary>
    /// A breakdown widened with tags, mechanics, creators and authorizers for display on one
    /// screen.
    /// </summary>
    public class InspectionBreakdownAndMechanicModel : InspectionBreakdown
    {
        public List<TagClass> Tags { get; set; }
        /// <summary>
        /// Mechanics that are already on the break
        /// </summary>
        public List<ExtendMechanic> MechanicModels { get; set; }
        /// <summary>
        /// Distance and ETA entries kept alongside MechanicModels; nothing here ties each entry to
        /// a mechanic.
        /// </summary>
        public List<DistanceAndETA> DistanceAndEtas { get; set; }
        // List of breakdown notes which is list of objects, added for breakdown history
        public List<InspectionBreakdownNote> BreakdownNotes { get; set; }
        public virtual List<MechanicImagery> MechanicImages { get; set; }
        // the checklist task, if checklist has been completed
        public Contracts.Admin.Task.ChecklistTask ChecklistTask { get; set; }
        /// <summary>
        /// Used to indicate to a mech who quoted that their client has accepted their 
        /// </summary>
        public bool Accepted { get; set; }
        /// <summary>
        /// Used to indicate if the status can be set to resolved from UI, if this is false it cant be resolved
        /// </summary>
        public bool AllowResolve { get; set; }
        // the time and date the breakdown was closed, if it has been closed
        public DateTimeOffset DateTimeOffset { get; set; }
        // the driver, if a driver created the breakdown
        public DriverModel DriverModel { get; set; }
        // the owner, if an owner created the breakdown
        public OwnerModel OwnerModel { get; set; }
        // the mechanic, if a mechanic created the breakdown
        public MechanicModel MechanicModel { get; set; }
        // the mechanic, if a mechanic created the breakdown
        public MechanicModel MechanicDriverModel { get; set; }
        // the supplier model, if a supplier created the breakdown
        public SupplierModel SupplierModel { get; set; }
        /// <summary>
        /// Awaiting authorization from..
        /// Owner or Supplier
        /// </summary>
        public List<OwnerModel> Authorizers { get; set; }
        /// <summary>
        /// Supplier authorizers are held apart from owner authorizers in Authorizers.
        /// </summary>
        public List<SupplierModel> SupplierAuthorizers { get; set; }
        public string AuthCompany { get; set; }
        // More Address detail
        public string Location { get; set; }
        public string Suburb { get; set; }
        /// <summary>
        /// Used to show the supplier who has submitted a quote that has been accepted
        /// To be displayed under Mech.
        /// </summary>
        public string AcceptedSupplier { get; set; }
        public string AcceptedMech { get; set; }
    }
}
