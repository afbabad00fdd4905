/*
 * Carries a device subscription request. Under validation, ClientId, Handle and Platform must be
 * non-empty, while RegistrationId may be left null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Common.Push.Contracts.Subscribing
{
    public class SubscribeCommand
    {
        [Required(AllowEmptyStrings = false)]
        public string ClientId { get; set; }

        public string RegistrationId { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string Handle { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string Platform { get; set; }

        /// <summary>
        /// Starts as an empty list, so a request without tags still has a non-null collection.
        /// </summary>
        public IList<string> Tags { get; set; } = new List<string>();
    }
}
