/*
 * Ties one string Image to its BreakdownRequestModel and a UserModel, and carries the creation,
 * last-modified and deletion timestamps that ILastModifiedOn and the Deleted flag go with.
 */
using Common.Data;
using Contracts.Users;
using System;

namespace Contracts.BreakdownRequest
{
    public class BreakdownRequestImage : IdentityModel<string>, ILastModifiedOn
    {
        public BreakdownRequestModel BreakdownRequest { get; set; }
        public string Image { get; set; }
        public UserModel UserModel { get; set; }
        public DateTimeOffset CreatedDate { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
