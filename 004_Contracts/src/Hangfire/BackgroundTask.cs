/*
 * Wraps exactly one SendPushNotificationsCommand, which stays null until assigned.
 */
using Contracts.PushNotifications;

namespace Contracts.Hangfire
{
    public class BackgroundTask
    {
        public SendPushNotificationsCommand SendPushNotificationsCommand { get; set; }
    }
}
