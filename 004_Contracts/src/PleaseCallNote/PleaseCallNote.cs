/*
 * Ties note text to a PleaseCall and a UserModel. Unlike PanicNote it also carries Deleted,
 * DeletedOn, LastModifiedOn and CreatedOn, so CreateDateTime and CreatedOn are two separate
 * creation timestamps.
 */
using System;
using Common.Data;
using Contracts.PleaseCalls;
using Contracts.Users;

namespace Contracts.PleaseCallNote
{
    public class PleaseCallNote : IdentityModel<string>, ILastModifiedOn
    {
        public PleaseCall PleaseCall { get; set; }
        public string Note { get; set; }
        public UserModel UserModel { get; set; }
        public DateTimeOffset CreateDateTime { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
