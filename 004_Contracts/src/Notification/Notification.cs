/*
 * Notification preference flags: SMS, push and email switches, each set separately for panics and
 * for breakdowns.
 */
using Common.Data;

namespace Contracts.Notification
{
    public interface Notification
    {
        bool PanicSMS { get; set; }
        bool PanicPush { get; set; }
        bool PanicEmailNotification { get; set; }
        bool BreakdownSMS { get; set; }
        bool BreakdownPush { get; set; }
        bool BreakdownEmailNotification { get; set; }
    }
}
