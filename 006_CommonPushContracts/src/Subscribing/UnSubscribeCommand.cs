/*
 * Identifies a subscription to remove by its client id and registration id, and validation
 * requires both to be non-empty.
 */
using System.ComponentModel.DataAnnotations;

namespace Common.Push.Contracts.Subscribing
{
    public class UnSubscribeCommand
    {
        [Required(AllowEmptyStrings = false)]
        public string ClientId { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string RegistrationId { get; set; }
    }
}
