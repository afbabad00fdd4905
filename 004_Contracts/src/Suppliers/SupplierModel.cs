/*
 * Stored supplier account holding company, contact and login details, terms acceptance, status
 * flags, notification preferences, last reported location and device state. It also links the
 * supplier's keywords and mechanics. It implements Notification and ILastModifiedOn and carries
 * the same six panic and breakdown flags as SupplierNotificationCommand.
 */
namespace Contracts.Suppliers
{
    using System;
    using System.Collections.Generic;

    using Common.Data;

    using Contracts.Companies;
    using Contracts.Mechanics;
    using Contracts.Notification;

    /// <summary>
    /// The supplier model.
    /// </summary>
    public class SupplierModel : IdentityModel<string>, Notification, ILastModifiedOn
    {
        public Company Company { get; set; }

        public string CompanyName { get; set; }

        public string Username { get; set; }

        public string AlternateMobileNumber { get; set; }

        public bool AcceptedTermsConditions { get; set; }

        public DateTimeOffset AcceptedTermsConditionsDate { get; set; }

        public string TermsConditionsURL { get; set; }
        /// <summary>
        /// True for every newly constructed SupplierModel unless it is overwritten.
        /// </summary>
        public bool RegisterNorvelin { get; set; } = true;

        public bool KeyAccount { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public string MobileNumber { get; set; }

        public int NotificationCount { get; set; }

        public bool Suspended { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// InActive and Suspended are independent flags, and nothing here ties one to the other.
        /// </summary>
        public bool InActive { get; set; }

        public string PushRegistrationId { get; set; }

        public bool Deleted { get; set; }

        /// <summary>
        /// Longitude and Latitude are strings here, while SendUserLocationCommand sends doubles, so
        /// a conversion is needed wherever one is copied to the other.
        /// </summary>
        public string Longitude { get; set; }

        public string Latitude { get; set; }

        public DateTimeOffset LastLocationTime { get; set; }

        /// <summary>
        /// CreateDateTime and CreatedOn are separate values, and nothing in this class keeps them
        /// equal.
        /// </summary>
        public DateTimeOffset CreateDateTime { get; set; }

        public string IdNumber { get; set; }

        public virtual List<FaultKeyword> Keywords { get; set; }

        public virtual List<MechanicModel> MechanicModels { get; set; }
        public bool PanicSMS { get; set; }
        public bool PanicPush { get; set; }
        public bool InvitationSent { get; set; }
        public bool PanicEmailNotification { get; set; }
        public bool BreakdownSMS { get; set; }
        public bool BreakdownPush { get; set; }
        public bool BreakdownEmailNotification { get; set; }
        public string LoginId { get; set; }
        public string XeroAccountNo { get; set; }
        /// <summary>
        /// BatteryChargeLevel through SessionGUID match the fields of SendUserLocationCommand one
        /// for one, with the same types.
        /// </summary>
        public double BatteryChargeLevel { get; set; }
        public string BatteryState { get; set; }
        public string BatteryPowerSource { get; set; }
        public bool IsFromMockProvider { get; set; }
        public string Accuracy { get; set; }
        public bool LocationEnabled { get; set; }
        public string NetworkAccess { get; set; }
        public string ConnectionProfile { get; set; }
        public DateTime SessionDateTime { get; set; }
        public string SessionGUID { get; set; }
        public bool AuthorizeCallOut { get; set; }
        public string Pns { get; set; }
        public string ToTag { get; set; }
        public string NorvelinCustomerId { get; set; }
        public string ExternalSubscriptionId { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }

    }
}
