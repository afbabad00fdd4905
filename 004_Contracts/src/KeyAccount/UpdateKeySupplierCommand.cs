/*
 * Details for updating a key supplier, including a company name, keywords, a ResendEmail flag and
 * the linked companies.
 */
using Common.Data;
using Contracts.Companies;
using System.Collections.Generic;
namespace Contracts.KeyAccount
{
    public class UpdateKeySupplierCommand : IdentityModel<string>
    {
        public string AlternateMobileNumber { get; set; }
        public string Username { get; set; }
        public bool RegisterNorvelin { get; set; }
        public string CompanyName { get; set; }
        public string Xero { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public string Password { get; set; }
        public bool ResendEmail { get; set; }
        /// <summary>
        /// An ICollection here, while the create command uses List&lt;string&gt;.
        /// </summary>
        public ICollection<string> Keywords { get; set; }
        public List<Company> Companies { get; set; }
    }
}
