/*
 * Email to send: recipient, subject and message.
 */
namespace Contracts.Notification
{
    public class SendEmailCommand
    {
        public string Email { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
    }
}
