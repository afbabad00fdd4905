/*
 * Result saying whether terms were accepted and at which URL, with change-tracking and soft-delete
 * fields.
 */
namespace Contracts.TermsConditions
{
    using System;

    using Common.Data;

    public class AcceptedTermsResult : IdentityModel<string>, ILastModifiedOn
    {
        public bool Accepted { get; set; }

        public string URL { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }

        public bool Deleted { get; set; }

        public DateTimeOffset? DeletedOn { get; set; }

        public DateTimeOffset CreatedOn { get; set; }
    }
}
