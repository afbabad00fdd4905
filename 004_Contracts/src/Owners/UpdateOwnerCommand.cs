/*
 * Details for updating an owner: company, contact and credential data, flags, and its driver
 * models.
 */
using Common.Data;
using Contracts.drivers;
using System.Collections.Generic;


namespace Contracts.Owners
{
    public class UpdateOwnerCommand : IdentityModel<string>
    {
        public string CompanyName { get; set; }
        public string Username { get; set; }
        public string AlternateMobileNumber { get; set; }
        public string Xero { get; set; }
        public string CompanyId { get; set; }
        public bool RegisterNorvelin { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public string Password { get; set; }
        public bool ResendEmail { get; set; }

        /// <summary>
        /// Held as full DriverModel objects in an ICollection, which offers no indexer, so code
        /// that needs positions must copy the drivers into a list.
        /// </summary>
        public ICollection<DriverModel> DriverModels { get; set; }

        public bool AuthorizeCallOut { get; set; }
    }
}
