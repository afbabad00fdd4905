/*
 * Stores a subscription's client, registration id, handle, platform and tags, along with its
 * created, updated and expired times. The private _Tags string maps Tags to and from JSON text
 * through ContractExtensions.
 */
using System;
using System.Collections.Generic;
using Common.Data;

namespace Common.Push.Contracts.Subscribing
{
    public class SubscriptionModel : IdentityModel<Guid>
    {
        /// <summary>
        /// Nullable, but it defaults to the local time at construction.
        /// </summary>
        public DateTimeOffset? CreatedOn { get; set; } = DateTimeOffset.Now;

        public DateTimeOffset? UpdatedOn { get; set; }

        public DateTimeOffset? ExpiredOn { get; set; }

        public string ClientId { get; set; }

        public string RegistrationId { get; set; }

        public string Handle { get; set; }

        public string Platform { get; set; }

        public List<string> Tags { get; set; } = new List<string>();

        private string _Tags
        {
            get => this.GetSerialized(() => Tags);
            // Null, "null" or unreadable text gives an empty list rather than null.
            set => this.SetSerialized<List<string>>(value, v => Tags = v);
        }
    }
}
