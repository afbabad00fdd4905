/*
 * Defines an inspection and the shapes built on it. InspectionModel holds vehicle details,
 * answered items, free-text fields, badge counts, images, location and deletion times.
 * InspectionDetail and InspectionReport extend it for display and export. The Create…Command
 * classes extend it with breakdown flags, a LicenseDisk string and uploaded ImageItemAPI entries.
 * InspectionItemField links back to its InspectionModel, and UserDetail pairs a user id with a
 * full name.
 */
using System;
using System.Collections.Generic;
using Contracts.InspectionModels.InspectionTypes;
using Contracts.InspectionModels.InspectionItems;
using Contracts.InspectionModels.InspectionImages;
using Contracts.Users;
using System.ComponentModel.DataAnnotations;
using Common.Data;
using Contracts.Companies;

namespace Contracts.InspectionModels.Inspections
{
    public class InspectionModel : IdentityModel<string>, ILastModifiedOn
    {
        public string Name { get; set; }
        public string LinkedOwner { get; set; }
        public string InspectionReference { get; set; }
        public string FleetNumber { get; set; }
        //Called LicensePlate on Driver & Mech inspection forms.
        public string RegistrationNumber { get; set; }
        //Truck Make
        public string TruckMake { get; set; }
        /// <summary>
        /// Truck Model
        /// </summary>
        public string TruckModel { get; set; }
        /// <summary>
        /// KmHr, Km and Hours are all strings, so readings arrive as text and need parsing before
        /// any arithmetic.
        /// </summary>
        public string KmHr { get; set; }
        public string Km { get; set; }
        public string Hours { get; set; }

        /// <summary>
        /// Truck or Mechanic
        /// </summary>
        public string Role { get; set; }
        /// <summary>
        /// Could be a tag id or a mechanic id. Used for sending push notifications for act and upd
        /// </summary>
        public string RelatedReference { get; set; }
        public InspectionType InspectionType { get; set; }
        /// <summary>
        /// InspectionTemplateItems has no initializer and is null until set, while
        /// InspectionItemFields starts as an empty list.
        /// </summary>
        public List<InspectionItem> InspectionTemplateItems { get; set; }
        public List<InspectionItemField> InspectionItemFields { get; set; } = new List<InspectionItemField>();
        /// <summary>
        /// Badge counts are stored as independent ints; nothing in this type recomputes them from
        /// the items' BadgeType values.
        /// </summary>
        public int GreenBadges { get; set; }
        public int AmberBadges { get; set; }
        public int RedBadges { get; set; }
        public List<InspectionImage> InspectionImages { get; set; }
        public string CompanyId { get; set; }
        public UserModel UserModel { get; set; }
        public bool BreakdownCreated { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// CreatedDate and CreatedOn are separate non-nullable timestamps, and each stays at
        /// default(DateTimeOffset) until its own setter runs.
        /// </summary>
        public DateTimeOffset CreatedDate { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Address { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }

    public class InspectionDetail : InspectionModel
    {
        public string ShareUri { get; set; }
        public UserDetail UserDetail { get; set; }
        public Company Company { get; set; }
        /// <summary>
        /// List1 and List2 reuse InspectionItemField; neither has an initializer, so both stay null
        /// until set.
        /// </summary>
        public List<InspectionItemField> List1 { get; set; }
        public List<InspectionItemField> List2 { get; set; }
        /// <summary>
        /// These percentages are doubles stored beside the inherited badge counts, not computed
        /// from them here.
        /// </summary>
        public double GreenBadgesPerc { get; set; }
        public double AmberBadgesPerc { get; set; }
        public double RedBadgesPerc { get; set; }
        public string CreatedBreakdown { get; set; }
        public List<UserDetail> DistinctUsers { get; set; }
        public string InspectionName { get; set; }

    }
    public class InspectionReport : InspectionDetail
    {
        /// <summary>
        /// This string Company hides the Company object inherited from InspectionDetail. Code typed
        /// as InspectionReport sees the string, while code typed as InspectionDetail still sees the
        /// object.
        /// </summary>
        public string Company { get; set; }
        public string BreakdownReference { get; set; }
        public string Location { get; set; }
        public string Indicator { get; set; }
        public string Items { get; set; }
        // Created As Comma Seperated String to make CSV simple can be split when required.
        public string CommentString { get; set; }

        /// <summary>
        /// EndedDate is a string, unlike the DateTimeOffset dates inherited from InspectionModel.
        /// </summary>
        public string EndedDate { get; set; }
        public Contracts.InspectionModels.Enums.AnswerType AnswerType { get; set; }
        public string FreeText { get; set; }
        /// <summary>
        /// Initialized to an empty list so values can be appended straight away.
        /// </summary>
        public List<Contracts.InspectionModels.InspectionItems.InspectionItemValue> InspectionTemplateItemValues { get; set; } = new List<Contracts.InspectionModels.InspectionItems.InspectionItemValue>();
    }
    public class UserDetail
    {
        public string UserId { get; set; }
        public string FullName { get; set; }
    }
    /// <summary>
    /// Free-text field of an inspection that links back to its owning InspectionModel, whose
    /// InspectionItemFields list holds the other side.
    /// </summary>
    public class InspectionItemField : IdentityModel<string>, ILastModifiedOn
    {
        public InspectionModel InspectionModel { get; set; }
        public string DiplayValue { get; set; }
        /// <summary>
        /// Defaults to InspectionItemType.Field, so a field created without setting a type is still
        /// tagged as a field.
        /// </summary>
        public Enums.InspectionItemType InspectionItemType { get; set; } = Enums.InspectionItemType.Field;
        public int Order { get; set; }
        public string StringResult { get; set; }
        public DateTimeOffset CreatedDate { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }

    /// <summary>
    /// Each create command inherits every InspectionModel property plus CreateBreakdown,
    /// LicenseDisk and ImageItems; the variants differ only in whether they also add
    /// OverrideCreateBreakdown, More or JustString.
    /// </summary>
    public class CreateInspectionCommand : InspectionModel
    {
        public bool CreateBreakdown { get; set; }
        public string LicenseDisk { get; set; }
        public List<ImageItemAPI> ImageItems { get; set; }
    }
    
    public class CreateDriverMobileInspectionItemsCommand : InspectionModel
    {
        public bool OverrideCreateBreakdown { get; set; }
        public bool CreateBreakdown { get; set; }
        public bool More { get; set; }
        public string LicenseDisk { get; set; }
        public List<ImageItemAPI> ImageItems { get; set; }
    }
    public class CreateMechanicMobileInspectionItemsCommand : InspectionModel
    {
        public bool CreateBreakdown { get; set; }
        public string LicenseDisk { get; set; }
        public bool More { get; set; }
        public List<ImageItemAPI> ImageItems { get; set; }
    }
    public class CreateOwnerMobileInspectionItemsCommand : InspectionModel
    {
        public bool OverrideCreateBreakdown { get; set; }
        public bool CreateBreakdown { get; set; }
        public string LicenseDisk { get; set; }
        public bool More { get; set; }
        public List<ImageItemAPI> ImageItems { get; set; }
    }
    /// <summary>
    /// Adds nothing to CreateOwnerMobileInspectionItemsCommand, so it carries the same fields under
    /// a separate type.
    /// </summary>
    public class CreateOwnerMobileInspectionRequestCommand : CreateOwnerMobileInspectionItemsCommand
    {

    }
    public class CreateDriverMobileInspectionCommand : InspectionModel
    {
        public bool OverrideCreateBreakdown { get; set; }
        public bool CreateBreakdown { get; set; }
        public string LicenseDisk { get; set; }
        public List<ImageItemAPI> ImageItems { get; set; }
        /// <summary>
        /// JustString declares no members, so this property carries only what
        /// IdentityModel&lt;string&gt; provides.
        /// </summary>
        public JustString JustString { get; set; }
    }
    public class JustString:IdentityModel<string>
    {

    }

    /// <summary>
    /// Uploaded image entry with its own Id string, not one from IdentityModel; Image is marked
    /// [Required], so DataAnnotations validation rejects a null, empty or whitespace-only value.
    /// </summary>
    public class ImageItemAPI
    {
        public string Id { get; set; }
        [Required]
        public string Image { get; set; }
    }
}
