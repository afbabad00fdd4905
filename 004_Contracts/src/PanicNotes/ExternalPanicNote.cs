using System;
using Common.Data;

namespace Contracts.PanicNotes
{
    /// <summary>
    /// Comment brought in from Norvelin; CalloutId and ExternalId are ints that name records held
    /// there.
    /// </summary>
    public class ExternalPanicNote : IdentityModel<string>, ILastModifiedOn
    {
        public int CalloutId { get; set; }
        public int ExternalId { get; set; }
        public string Comment { get; set; }
        public string Role { get; set; }
        /// <summary>
        /// Updated flags a comment that has changed after it was brought in.
        /// </summary>
        public bool Updated { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
