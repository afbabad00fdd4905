using System.Collections.Generic;
using Common.Data;
using Contracts.drivers;

namespace Contracts.Owners
{
    /// <summary>
    /// Password is carried in this command as plain text; RegisterNorvelin asks for the new owner
    /// to be registered with Norvelin as well.
    /// </summary>
    public class CreateOwnerCommand : IdentityModel<string>
    {
        public string CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string Username { get; set; }
        public string AlternateMobileNumber { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public bool RegisterNorvelin { get; set; }
        public string Password { get; set; }
        public string Xero { get; set; }
        public bool AuthorizeCallOut { get; set; }
        /// <summary>
        /// Drivers to create under the new owner; may be null or empty.
        /// </summary>
        public List<DriverModel> DriverModels { get; set; }
    }
}
