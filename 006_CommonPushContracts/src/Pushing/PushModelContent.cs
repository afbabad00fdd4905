/*
 * Holds the text, presentation and link fields of a push message, plus Data as a free-form
 * key-value bag that starts empty.
 */
using System;
using System.Collections.Generic;
using Common.Data;

namespace Common.Push.Contracts.Pushing
{
    public class PushModelContent
    {
        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string Body { get; set; }

        public string Channel { get; set; }

        public string Category { get; set; }

        /// <summary>
        /// Badge and Vibrate are nullable, so an unset value stays distinct from zero or false.
        /// </summary>
        public int? Badge { get; set; }

        public string Sound { get; set; }

        public bool? Vibrate { get; set; }

        public string CollapseKey { get; set; }

        public Uri Link { get; set; }

        public Uri Image { get; set; }

        public Uri Icon { get; set; }

        /// <summary>
        /// Values are typed as object, so any serializable value can be attached under a string
        /// key.
        /// </summary>
        public Dictionary<string, object> Data { get; set; } = new Dictionary<string, object>();

        public string AnalyticsKey { get; set; }
    }
}
