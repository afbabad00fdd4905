/*
 * Carries the six panic and breakdown notification switches, SMS, push and email for each, with
 * the inherited identity members.
 */
using Common.Data;

namespace Contracts.Owners
{
    public class OwnerNotificationCommand : IdentityModel<string>, Notification.Notification
    {
        public bool PanicSMS { get; set; }
        public bool PanicPush { get; set; }
        public bool PanicEmailNotification { get; set; }
        public bool BreakdownSMS { get; set; }
        public bool BreakdownPush { get; set; }
        public bool BreakdownEmailNotification { get; set; }
    }
}
