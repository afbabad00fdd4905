/*
 * Data shapes for a callout and its incident details. Both implement ILastModifiedOn and carry a
 * Deleted flag with a DeletedOn time. A callout holds one incident-detail object, a customer and a
 * list of locations, and the detail refers back through its own CalloutId. The classes hold no
 * logic, so every value is set by whoever builds or maps them.
 */
namespace Contracts.Norvelin
{
    using System;
    using System.Collections.Generic;

    using Common.Data;

    public class NorvelinCalloutModel : IdentityModel<string>, ILastModifiedOn
    {
        public int CalloutId { get; set; }
        public bool CancelledByCustomer { get; set; }
        public string Status { get; set; }
        public bool Verified { get; set; }
        public string VerifiedBy { get; set; }
        /// <summary>
        /// VerifiedAt and ResolvedAt are strings, unlike the DateTime fields around them, so any
        /// date parsing or comparison for them happens outside this class.
        /// </summary>
        public string VerifiedAt { get; set; }
        public string ResolvedAt { get; set; }
        public DateTime LoggedAt { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string LastUpdatedBy { get; set; }
        public int LastUpdatedByClientId { get; set; }
        public string Source { get; set; }
        public bool DispatchRequired { get; set; }
        public bool Acknowledged { get; set; }
        public string FirstAcknowledgedBy { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, as is OwnedAt. A callout that was never acknowledged or
        /// owned still holds default(DateTime), 0001-01-01, so check Acknowledged or Owned before
        /// reading these times.
        /// </summary>
        public DateTime FirstAcknowledgedAt { get; set; }
        public bool Owned { get; set; }
        public string OwnedBy { get; set; }
        public DateTime OwnedAt { get; set; }
        public int MessageId { get; set; }
        public int CalloutClassificationId { get; set; }
        public int ResponseTypeId { get; set; }
        public int RegionId { get; set; }
        public int CustomerId { get; set; }
        public Calloutincidentdetail Calloutincidentdetail { get; set; }
        public Customer Customer { get; set; }
        public List<Calloutlocation> Calloutlocations { get; set; }
        /// <summary>
        /// CreatedAt and UpdatedAt (DateTime) sit beside CreatedOn and LastModifiedOn
        /// (DateTimeOffset). The two sets are separate fields, and nothing here keeps them in step.
        /// </summary>
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }

    public class Calloutincidentdetail : IdentityModel<string>, ILastModifiedOn
    {
        public int CalloutincidentdetailId { get; set; }
        public string IncidentDetails { get; set; }
        public bool ResponderDispatched { get; set; }
        /// <summary>
        /// The link to the parent callout is only this number, and nothing in these classes checks
        /// that it matches NorvelinCalloutModel.CalloutId.
        /// </summary>
        public int CalloutId { get; set; }
        public DateTime ResponderDispatchedAt { get; set; }
        public DateTime ResponderArrivedAt { get; set; }
        public DateTime ResponderCompletedAt { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool SituationNeutral { get; set; }
        public bool AnyInjuries { get; set; }
        public bool CustomerHappy { get; set; }
        public bool FollowUpRequired { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string LastUpdatedBy { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
