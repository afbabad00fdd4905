/*
 * Pairs a BreakdownModel with one BreakdownStatus and its creation time, so several instances for
 * one breakdown can hold its statuses over time, plus ILastModifiedOn and deletion fields.
 */
using Common.Data;
using Contracts.Breakdown;
using Contracts.Companies;
using Contracts.Users;
using System;

namespace Contracts.BreakdownStatusAudit
{
    public class BreakdownStatusAudit: IdentityModel<string>, ILastModifiedOn
    {
        
        public BreakdownModel BreakdownModel { get; set; }
        public BreakdownStatus BreakdownStatus { get; set; }

        public DateTimeOffset CreatedDateTime { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
