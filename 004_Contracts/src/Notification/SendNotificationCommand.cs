/*
 * Notification command with a flag marking an inspection breakdown.
 */
using Common.Data;

namespace Contracts.Notification
{
    public class SendNotificationCommand : IdentityModel<string>
    {
        public bool InspectionBreakdown { get; set; }
    }
}
