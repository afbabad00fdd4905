/*
 * Gathers an owner's contact and login details, company link, driver and breakdown lists, and
 * battery, location, network and session readings in one record. OwnerNotificationCommand, which
 * also implements Notification, carries the same six Panic and Breakdown flags split by SMS, push
 * and email, so those two types share that shape. Device fields are plain settable values with no
 * checks, so whatever a caller writes is stored as given.
 */
using System;
using System.Collections.Generic;
using Common.Data;
using Contracts.Breakdown;
using Contracts.Companies;
using Contracts.drivers;

namespace Contracts.Owners
{
    /// <summary>
    /// Vehicle owner with notification choices from Notification, device state and Norvelin links.
    /// </summary>
    public class OwnerModel : IdentityModel<string>, Notification.Notification, ILastModifiedOn
    {
        public Company Company { get; set; }
        public int NotificationCount { get; set; } = 0;
        public string CompanyName { get; set; }
        public string Username { get; set; }
        public string AlternateMobileNumber { get; set; }
        public bool AcceptedTermsConditions { get; set; }
        /// <summary>
        /// Not nullable, so an owner who never accepted still carries default(DateTimeOffset); read
        /// AcceptedTermsConditions before trusting this date.
        /// </summary>
        public DateTimeOffset AcceptedTermsConditionsDate { get; set; }
        public string TermsConditionsURL { get; set; }
        public bool KeyAccount { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public bool Suspended { get; set; }
        public string LoginId { get; set; }
        public bool InActive { get; set; }
        public bool Deleted { get; set; }
        /// <summary>
        /// Coordinates are strings, so any numeric use must parse them first.
        /// </summary>
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        /// <summary>
        /// Virtual, so a derived or proxy type can override it; nothing here initialises it, so it
        /// is null until assigned.
        /// </summary>
        public virtual List<DriverModel> DriverModels { get; set; }
        public string Password { get; set; }
        public bool PanicSMS { get; set; }
        public bool InvitationSent { get; set; }
        public bool PanicPush { get; set; }
        public bool PanicEmailNotification { get; set; }
        public bool BreakdownSMS { get; set; }
        public bool BreakdownPush { get; set; }
        public bool BreakdownEmailNotification { get; set; }
        /// <summary>
        /// Same names and types as the Pns and ToTag members of SendPushNotificationsCommand.
        /// </summary>
        public string Pns { get; set; }
        public string ToTag { get; set; }
        public virtual List<BreakdownModel> BreakdownModels { get; set; }
        public string XeroAccountNo { get; set; }
        public bool AuthorizeCallOut { get; set; }
        public string PushRegistrationId { get; set; }
        public DateTimeOffset LastLocationTime { get; set; }
        /// <summary>
        /// A separate property from CreatedOn below; nothing in this type keeps the two equal.
        /// </summary>
        public DateTimeOffset CreateDateTime { get; set; }
        public string IdNumber { get; set; }
        // Battery
        public double BatteryChargeLevel { get; set; }
        public string BatteryState { get; set; }
        public string BatteryPowerSource { get; set; }

        // Location
        public bool IsFromMockProvider { get; set; }
        public string Accuracy { get; set; }
        public bool LocationEnabled { get; set; }

        // Network
        public string NetworkAccess { get; set; }
        public string ConnectionProfile { get; set; }

        // Session information
        public DateTime SessionDateTime { get; set; }
        public string SessionGUID { get; set; }
        public string NorvelinCustomerId { get; set; }
        public string ExternalSubscriptionId { get; set; }
        /// <summary>
        /// Nullable, while CreatedOn below is not, so only CreatedOn always holds a value.
        /// </summary>
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
        /// <summary>
        /// Defaults to true, so a new owner is set up for Norvelin registration unless it is turned
        /// off.
        /// </summary>
        public bool RegisterNorvelin { get; set; } = true;


    }
}
