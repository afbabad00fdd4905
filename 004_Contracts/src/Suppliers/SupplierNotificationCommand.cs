/*
 * Command carrying a supplier's six notification choices, SMS, push and email for panic and for
 * breakdown. They match the same-named flags on SupplierModel.
 */
namespace Contracts.Suppliers
{
    using Common.Data;

    using Contracts.Notification;

    /// <summary>
    /// The supplier notification command.
    /// </summary>
    public class SupplierNotificationCommand : IdentityModel<string>, Notification
    {
        public bool PanicSMS { get; set; }

        public bool PanicPush { get; set; }

        public bool PanicEmailNotification { get; set; }

        public bool BreakdownSMS { get; set; }

        public bool BreakdownPush { get; set; }

        public bool BreakdownEmailNotification { get; set; }
    }
}
