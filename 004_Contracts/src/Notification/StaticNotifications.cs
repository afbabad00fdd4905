/*
 * Keeps notifications in process-wide static lists and hands each one out once per IP address.
 * Record adds notifications. AddBrowserCodes adds a pending entry for each notification not yet
 * marked with the given ip, and Display returns the notifications behind pending entries and
 * stamps those entries with the ip. Empty and EmptyEntity clear recorded notifications, and
 * EmptyEntity also removes the delivery entries for its id.
 */
using System;
using System.Collections.Generic;
using Common.Data;
namespace Contracts.Notification
{
    public static class StaticNotifications
    {
        /// <summary>
        /// Every recorded notification; ids may repeat, since Record never checks for an existing
        /// one.
        /// </summary>
        static List<NotificationModel> _list;
        /// <summary>
        /// Delivery entries, each pairing a notification id with the ip it was shown to, or with an
        /// empty Code while still pending.
        /// </summary>
        static List<BrowserCodes> _browserCodes;

        static StaticNotifications()
        {
            _list = new List<NotificationModel>();
            _browserCodes = new List<BrowserCodes>();
        }

        public static void Record(string id, string value, RelatedType relatedType)
        {
            _list.Add(new NotificationModel { Id = id, Message = value, RelatedType = relatedType
            });
        }

        /// <summary>
        /// Runs over every notification and adds a pending entry for each id that lacks an entry
        /// stamped with this ip; calling it twice before Display adds a second pending entry for
        /// the same id.
        /// </summary>
        public static void AddBrowserCodes(string ip)
        {
            foreach (var i in _list)
            {
                var find = _browserCodes.Find(x => x.Id == i.Id && x.Code == ip);
                if (find == null)
                {
                    _browserCodes.Add(new BrowserCodes()
                    {
                        Id = i.Id,
                        Code = ""
                    });
                }
            }
        }


        public static List<NotificationModel> Display(string ip)
        {

            var values = _browserCodes.FindAll(x => x.Code != ip);
            List<NotificationModel> total = new List<NotificationModel>();

            // Only pending entries are returned. Find takes the first notification with the id, so
            // a repeated id yields its earliest message.
            foreach (var i in values.FindAll(x => x.Code == ""))
            {
                var detail = _list.Find(x => x.Id == i.Id);
                total.Add(detail);

                // Stamping the entry with the ip is what stops the same notification being
                // returned again for this ip.
                _browserCodes.Find(x => x.Id == i.Id && x.Code == "").Code = ip;
            }

            return total;
        }

        public static void Empty()
        {
            // Only the notifications are replaced; delivery entries stay in _browserCodes.
            _list = new List<NotificationModel>();
        }

        public static void EmptyEntity(string id)
        {
            // Matches are gathered first because a List cannot be changed while foreach enumerates
            // it; FindAll returns new lists, so removing from the originals inside these loops is
            // allowed.
            var alerts = _list.FindAll(x => x.Id == id);
            var codes = _browserCodes.FindAll(x => x.Id == id);

            foreach (var i in alerts)
            {
                _list.Remove(i);
            }

            try
            {
                foreach (var t in codes)
                {
                    _browserCodes.Remove(t);
                }

            }
            catch (Exception ex)
            {


            }


        }


    }

    public class BrowserCodes
    {
        public string Id { get; set; }
        public string Code { get; set; }
    }
}
