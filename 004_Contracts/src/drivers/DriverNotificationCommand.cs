/*
 * Carries the six notification switches, SMS, push and email for panic and for breakdowns, under
 * the inherited id, matching the same-named DriverModel properties.
 */
using Common.Data;
using Contracts.Notification;

namespace Contracts.drivers
{
    public class DriverNotificationCommand : IdentityModel<string>, Notification.Notification
    {
        public bool PanicSMS { get; set; }

        public bool PanicPush { get; set; }
        public bool PanicEmailNotification { get; set; }
        public bool BreakdownSMS { get; set; }
        public bool BreakdownPush { get; set; }
        public bool BreakdownEmailNotification { get; set; }
    }
}
