/*
 * Image record linked to one InspectionBreakdown, with a Deleted flag and DeletedOn time, a
 * nullable LastModifiedOn, and two separate creation timestamps.
 */
using System;
using Contracts.InspectionModels.Inspectionbreakdowns;
using Contracts.Users;
using Common.Data;

namespace Contracts.InspectionModels.InspectionBreakdownImages
{
    public class InspectionBreakdownImagery : IdentityModel<string>, ILastModifiedOn
    {
        public InspectionBreakdown InspectionBreakdown { get; set; }
        // Image of the mech doing repair
        public string Image { get; set; }
        /// <summary>
        /// CreatedDateTime and CreatedOn are separate non-nullable values; each stays at
        /// default(DateTimeOffset) until its own setter runs.
        /// </summary>
        public DateTimeOffset CreatedDateTime { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
