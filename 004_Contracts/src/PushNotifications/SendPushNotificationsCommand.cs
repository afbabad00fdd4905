/*
 * Carries a push message with Title, Message, Pns, two target tags, a Role and the UserModel, plus
 * a settable HttpResponseMessage so a response can be stored on the same command.
 */
using System.Net.Http;
using Contracts.Users;

namespace Contracts.PushNotifications
{
    public class SendPushNotificationsCommand
    {
        public string Title { get; set; }
        public string Pns { get; set; }
        public string Message { get; set; }
        public string ToTag { get; set; }
        public string ToTag2 { get; set; }
        public string Role { get; set; }
        public UserModel User { get; set; }
        public HttpResponseMessage HttpResponseMessage { get; set; }
    }
}
