/*
 * One recorded notification: an id, the kind of thing it relates to, and a message.
 */
using Common.Data;
namespace Contracts.Notification
{
    public class NotificationModel
    {
        public string Id { get; set; }
        public RelatedType RelatedType { get; set; }
        public string Message { get; set; }
    }
}
