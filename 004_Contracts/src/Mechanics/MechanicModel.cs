/*
 * Stored record of a mechanic, and through ExtendMechanic, the extra distance, ETA and geofence
 * figures added to it for display. MechanicModel gathers account data, notification flags, last
 * location and device state. It also links to its supplier, its distance records and its
 * attachments, and those links are virtual so derived types can override them. ExtendMechanic
 * inherits all of this and adds figures that are not part of the base record.
 */
using System;
using System.Collections.Generic;
using Common.Data;
using Contracts.BreakdownMechanics;
using Contracts.Notification;
using Contracts.Suppliers;

namespace Contracts.Mechanics
{
    /// <summary>
    /// Inside Contracts.Mechanics the bare name Notification binds to the Contracts.Notification
    /// namespace, so the type is written with its namespace; it follows the base class, so it must
    /// be an interface.
    /// </summary>
    public class MechanicModel : IdentityModel<string>, Notification.Notification, ILastModifiedOn
    {
        public bool NonAppMechanic { get; set; }
        public string FullName { get; set; }
        public string MobileNumber { get; set; }
        public string Username { get; set; }
        public string AlternateMobileNumber { get; set; }
        public bool AcceptedTermsConditions { get; set; }
        public DateTimeOffset AcceptedTermsConditionsDate { get; set; }
        public string TermsConditionsURL { get; set; }
        public int NotificationCount { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Defaults to true, unlike the RegisterNorvelin flags on the create and update commands,
        /// which start false.
        /// </summary>
        public bool RegisterNorvelin { get; set; } = true;
        public MechanicVisiblity MechanicVisiblity { get; set; }
        public bool Suspended { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Coordinates are strings here while SendMechanicLocationCommand carries doubles, so
        /// copying a reported position in needs a string conversion, and readers must parse
        /// whatever format that conversion produced.
        /// </summary>
        public string Longitude { get; set; }
        public string Latitude { get; set; }

        public string ToTag { get; set; }

        public DateTimeOffset CreateDateTime { get; set; }


        public string IdNumber { get; set; }

        /// <summary>
        /// Not nullable, so it holds DateTimeOffset.MinValue when never set.
        /// </summary>
        public DateTimeOffset LastLocationTime { get; set; }

        public virtual SupplierModel SupplierModel { get; set; }

        public bool InvitationSent { get; set; }
        public string LoginId { get; set; }

        public bool PanicSMS { get; set; }
        public bool PanicPush { get; set; }
        public bool PanicEmailNotification { get; set; }
        public bool BreakdownSMS { get; set; }
        public bool BreakdownPush { get; set; }
        public bool BreakdownEmailNotification { get; set; }
        public bool Deleted { get; set; }


        public string Pns { get; set; }
        public string PushRegistrationId { get; set; }


        public virtual List<DistanceAndETA> DistanceAndEtas { get; set; }


        public virtual List<MechanicAttachment> MechanicAttachments { get; set; }

        public double BatteryChargeLevel { get; set; }

        public string BatteryState { get; set; }

        public string BatteryPowerSource { get; set; }

        public bool IsFromMockProvider { get; set; }

        public string Accuracy { get; set; }

        public bool LocationEnabled { get; set; }

        public string NetworkAccess { get; set; }

        public string ConnectionProfile { get; set; }

        /// <summary>
        /// A DateTime rather than a DateTimeOffset, so no offset is stored with it, unlike the
        /// other timestamps in this class.
        /// </summary>
        public DateTime SessionDateTime { get; set; }

        public string SessionGUID { get; set; }

        public string NorvelinCustomerId { get; set; }

        public string ExternalSubscriptionId { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }

    public class ExtendMechanic : MechanicModel
    {
        /// <summary>
        /// Distance and ETA come both as display strings and as numbers, and nothing here keeps
        /// each pair in agreement.
        /// </summary>
        public string ETA { get; set; }
        public string Distance { get; set; }

        public double ETAValue { get; set; }
        public double DistanceValue { get; set; }

        public string GeoDisplay { get; set; }

        public bool GeoFenceBroken { get; set; }

        public int GeoFenceBrokenSeconds { get; set; }
        public double GeoBrokenCounter { get; set; }

        public BreakdownStatusMechanic StatusMechanic { get; set; }

        public string LicenseDisk { get; set; }
    }
}
