/*
 * Declares no members; only its type distinguishes it from other commands.
 */
namespace Contracts.Hangfire
{
    public class SendBackgroundPushNotificationsCommand 
    {
    }
}
