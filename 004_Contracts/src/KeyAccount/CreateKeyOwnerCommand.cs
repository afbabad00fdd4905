/*
 * Details for creating a key owner account: contact data, login credentials, flags and the
 * companies to attach.
 */
using Common.Data;
using Contracts.Companies;
using System.Collections.Generic;
namespace Contracts.KeyAccount
{
    public class CreateKeyOwnerCommand : IdentityModel<string>
    {
        public string  Username { get; set; }
        public string AlternateMobileNumber { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public bool RegisterNorvelin { get; set; }
        public string Password { get; set; }
        public string Xero { get; set; }
        public bool AuthorizeCallOut { get; set; }
        /// <summary>
        /// Holds full Company objects rather than ids, unlike the add-company commands, which pass
        /// a single CompanyId.
        /// </summary>
        public List<Company> Companies { get; set; }
    }
}
