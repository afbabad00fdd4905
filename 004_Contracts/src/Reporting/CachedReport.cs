/*
 * Record of a stored report file covering StartDate to EndDate, with a Month flag and soft-delete
 * fields but no LastModifiedOn.
 */
namespace Contracts.Reporting
{
    using System;

    using Common.Data;

    public class CachedReport : IdentityModel<string>
    {
        public DateTimeOffset CreatedOn { get; set; }
        public string FileName { get; set; }
        public bool Month { get; set; }
        public DateTimeOffset EndDate { get; set; }
        public DateTimeOffset StartDate { get; set; }
        public Boolean Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
    }
}
