/*
 * Panic notification command with no members beyond its base.
 */
using Common.Data;

namespace Contracts.Notification
{
    public class SendPanicNotificationCommand : IdentityModel<string>
    {
    }
}
