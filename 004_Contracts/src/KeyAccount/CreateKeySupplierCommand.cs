/*
 * Details for creating a key supplier account: contact data, login credentials, companies and
 * keywords.
 */
using Common.Data;
using Contracts.Companies;
using System.Collections.Generic;
namespace Contracts.KeyAccount
{
    public class CreateKeySupplierCommand : IdentityModel<string>
    {
        public string AlternateMobileNumber { get; set; }
        public string Username { get; set; }
        public string Xero { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public bool RegisterNorvelin { get; set; }
        public List<Company> Companies { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Keywords is a List here, while UpdateKeySupplierCommand declares it as
        /// ICollection&lt;string&gt;, so assigning the update's value back to a List needs a
        /// conversion.
        /// </summary>
        public List<string> Keywords { get; set; }
    }
}
