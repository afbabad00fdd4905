/*
 * Command carrying the six panic and breakdown notification flags that MechanicModel also holds.
 */
using Common.Data;

namespace Contracts.Mechanics
{
    public class MechanicNotificationCommand : IdentityModel<string>, Notification.Notification
    {
        public bool PanicSMS { get; set; }
        public bool PanicPush { get; set; }
        public bool PanicEmailNotification { get; set; }
        public bool BreakdownSMS { get; set; }
        public bool BreakdownPush { get; set; }
        public bool BreakdownEmailNotification { get; set; }
    }
}
