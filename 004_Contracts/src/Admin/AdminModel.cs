/*
 * Holds one administrator record: name, mobile number, email, password, LoginId and a Super flag,
 * with Deleted/DeletedOn and CreatedOn/LastModifiedOn times. It implements ILastModifiedOn on an
 * IdentityModel<string> base.
 */
using System;
using Common.Data;
using Contracts.Admin.Task;

namespace Contracts.Admin
{
    public class AdminModel : IdentityModel<string>, ILastModifiedOn
    {
       
        public string FullName { get; set; }
        public string MobileNumber { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool Super { get; set; }
        public  string LoginId { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
