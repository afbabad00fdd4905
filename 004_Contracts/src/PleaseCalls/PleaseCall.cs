/*
 * Shares Panic's reference, UserModel, Role, status, assignment and soft-delete fields but has no
 * vehicle, location, notes, CallOutId or CustId.
 */
using System;
using Common.Data;
using Contracts.Users;

namespace Contracts.PleaseCalls
{
    public class PleaseCall : IdentityModel<string>, ILastModifiedOn
    {
        public string PleaseCallReference { get; set; }
        public UserModel UserModel { get; set; }

        public string Role { get; set; }

        public string RelatedReference { get; set; }
        public PleaseCallStatus PleaseCallStatus { get; set; }
        public DateTimeOffset DateTimeOffset { get; set; }
        public bool NewUpdate { get; set; }
        /// <summary>
        /// Initialised to an empty string, so a new instance never starts with null here.
        /// </summary>
        public string AssignedUser { get; set; } = "";
        /// <summary>
        /// Not nullable, so an open request holds default(DateTimeOffset) until a value is set.
        /// </summary>
        public DateTimeOffset ClosedDateTime { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
