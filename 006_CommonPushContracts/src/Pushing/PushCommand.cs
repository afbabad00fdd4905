/*
 * Carries a push request with the target client, an optional platform, the content and the tags.
 * Content and tags start empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Common.Data;

namespace Common.Push.Contracts.Pushing
{
    public class PushCommand : IdentityModel<Guid?>
    {
        /// <summary>
        /// Validation rejects a null or empty ClientId.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string ClientId { get; set; }

        public string Platform { get; set; }

        public PushModelContent Content { get; set; } = new PushModelContent();

        public List<string> Tags { get; set; } = new List<string>();
    }
}
