/*
 * Request carrying an IP address and an optional last-updated time.
 */
using System;
namespace Contracts.Notification
{
    public class AlertNewItemsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string Ip { get; set; }
    }
}
