/*
 * Stored panic record holding its reference, UserModel, vehicle, PanicStatus, location and notes,
 * with Deleted, DeletedOn and modification times beside them.
 */
using System;
using System.Collections.Generic;
using Common.Data;
using Contracts.Users;

namespace Contracts.Panics
{
    public class Panic : IdentityModel<string>, ILastModifiedOn
    {
        public string PanicReference { get; set; }
        public UserModel UserModel { get; set; }
        public string RegistrationNumber { get; set; }
        public string Vehicle { get; set; }
        public PanicStatus PanicStatus { get; set; }
        public DateTimeOffset DateTimeOffset { get; set; }
        /// <summary>
        /// Not nullable, so it holds default(DateTimeOffset) until a closing time is assigned.
        /// </summary>
        public DateTimeOffset ClosedDateTime { get; set; }
        public virtual List<Contracts.PanicNotes.PanicNote> PanicNotes { get; set; }
        public bool NewUpdate { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, so a new instance can be compared without a
        /// null check.
        /// </summary>
        public string AssignedUser { get; set; } = "";
        /// <summary>
        /// Coordinates are strings and must be parsed before any numeric use.
        /// </summary>
        public string Latitude { get; set; } 
        public string Longitude { get; set; } 
        public string Address { get; set; }
        /// <summary>
        /// CallOutId and CustId link the alert to records held by Norvelin.
        /// </summary>
        public string CallOutId { get; set; }
        public string CustId { get; set; }
        public bool Real { get; set; }
        
        public string Role { get; set; }
        public string RelatedReference { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
