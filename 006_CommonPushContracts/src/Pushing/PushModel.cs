/*
 * Records one push: its client, platform, tags and content, when it was created and pushed, and
 * its attempts. The private _Tags and _Content strings expose Tags and Content as JSON text
 * through ContractExtensions. Writing those strings replaces the list or content object.
 */
using System;
using System.Collections.Generic;
using Common.Data;

namespace Common.Push.Contracts.Pushing
{
    public class PushModel : IdentityModel<Guid>
    {
        /// <summary>
        /// Defaults to the local time when the object is constructed.
        /// </summary>
        public DateTimeOffset CreatedOn { get; set; } = DateTimeOffset.Now;

        public DateTimeOffset? PushedOn { get; set; }

        public string ClientId { get; set; }

        public string Platform { get; set; }

        public List<string> Tags { get; set; } = new List<string>();

        public List<PushModelAttempt> Attempts { get; set; } = new List<PushModelAttempt>();

        private string _Tags
        {
            get => this.GetSerialized(() => Tags);
            // Null, "null" or unreadable text gives an empty list rather than null.
            set => this.SetSerialized<List<string>>(value, v => Tags = v);
        }

        private string _Content
        {
            get => this.GetSerialized(() => Content);
            set => this.SetSerialized<PushModelContent>(value, v => Content = v);
        }

        /// <summary>
        /// Unlike Tags, Content has no initializer, so it stays null until it is set or read back
        /// through _Content.
        /// </summary>
        public PushModelContent Content { get; set; }
    }
}
