/*
 * Maps a driver to the Drivers table: contact details, credentials, the owning OwnerModel, last
 * position and device session state, six panic and breakdown notification switches, and terms
 * acceptance. It implements Notification.Notification as DriverNotificationCommand does, and both
 * carry those same six switches. Breakdowns and DistanceAndETA records hang off it as virtual
 * lists.
 */
using Common.Data;
using Contracts.Breakdown;
using Contracts.BreakdownMechanics;
using Contracts.Companies;
using Contracts.Notification;
using Contracts.Owners;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contracts.drivers
{
    [Table("Drivers")]
    public class DriverModel : IdentityModel<string>, Notification.Notification, ILastModifiedOn
    {
        public string FullName { get; set; }
        public string MobileNumber { get; set; }
        public string Username { get; set; }
        public string AlternateMobileNumber { get; set; }
        /// <summary>
        /// The DataType attribute is a hint for display and validation; it does not change how the
        /// value is stored.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTimeOffset AcceptedTermsConditionsDate { get; set; }
        public string Email { get; set; }
        public bool Suspended { get; set; }
        public string Password { get; set; }
        public bool InActive { get; set; }

        /// <summary>
        /// A string here, while SendDriverLocationCommand sends doubles, so moving values between
        /// them needs a conversion; double.ToString without a culture uses the current culture's
        /// decimal separator.
        /// </summary>
        public string Longitude { get; set; }
        public int NotificationCount { get; set; } = 0;
        public string Latitude { get; set; }
        public virtual OwnerModel OwnerModel { get; set; }
        public string LoginId { get; set; }
        public bool PanicSMS { get; set; }
        public string ToTag { get; set; }

        public bool PanicPush { get; set; }

        public bool InvitationSent { get; set; }

        public bool PanicEmailNotification { get; set; }
        public bool BreakdownSMS { get; set; }
        public DriverVisiblity DriverVisiblity { get; set; }
        public bool BreakdownPush { get; set; }
        public bool BreakdownEmailNotification { get; set; }
        /// <summary>
        /// Defaults to true, whereas CreateDriverCommand's RegisterNorvelin defaults to false, so
        /// copying from that command writes false unless the caller set it.
        /// </summary>
        public bool RegisterNorvelin { get; set; } = true;
        public bool Deleted { get; set; } = false;
        public string Pns { get; set; }
        public bool AcceptedTermsConditions { get; set; }
        /// <summary>
        /// StringLength caps the URL at 5000 characters for validation and, where the mapper
        /// honours the attribute, for the column size.
        /// </summary>
        [StringLength(5000)]
        public string TermsConditionsURL { get; set; }
        public string PushRegistrationId { get; set; }
        public virtual List<BreakdownModel> BreakdownModels { get; set; }
        public virtual List<DistanceAndETA> DistanceAndEtas { get; set; }
        public DateTimeOffset CreateDateTime { get; set; }
        public DateTimeOffset LastLocationTime { get; set; }
        public string IdNumber { get; set; }

        #region Session Details
        public double BatteryChargeLevel { get; set; }
        public string BatteryState { get; set; }
        public string BatteryPowerSource { get; set; }
        public bool IsFromMockProvider { get; set; }
        public string Accuracy { get; set; }
        public bool LocationEnabled { get; set; }
        public string NetworkAccess { get; set; }
        public string ConnectionProfile { get; set; }
        /// <summary>
        /// A DateTime, unlike the DateTimeOffset fields around it, so it carries no UTC offset and
        /// its Kind decides how it is read.
        /// </summary>
        public DateTime SessionDateTime { get; set; }
        public string SessionGUID { get; set; }
        #endregion

        #region Norvelin Custumer Id


        public string NorvelinCustomerId { get; set; }
        public string ExternalSubscriptionId { get; set; }
        public bool Driverupdates { get; set; }

        #endregion
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
