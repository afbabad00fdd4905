namespace Contracts.Suppliers
{
    using System.Collections.Generic;

    using Common.Data;

    using Contracts.Companies;
    using Contracts.Mechanics;

    /// <summary>
    /// The supplier create user command.
    /// </summary>
    public class CreateSupplierCommand : IdentityModel<string>
    {
        /// <summary>
        /// Create and update both carry CompanyId and CompanyName as separate values.
        /// </summary>
        public string CompanyId { get; set; }

        public string CompanyName { get; set; }

        public string AlternateMobileNumber { get; set; }

        public string Username { get; set; }

        /// <summary>
        /// The Xero value here corresponds to XeroAccountNo on SupplierModel.
        /// </summary>
        public string Xero { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public string MobileNumber { get; set; }
        /// <summary>
        /// In this command RegisterNorvelin defaults to false, while SupplierModel defaults it to
        /// true.
        /// </summary>
        public bool RegisterNorvelin { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Keywords arrive as plain strings. SupplierModel holds them as FaultKeyword entities.
        /// </summary>
        public List<string> Keywords { get; set; }
        public List<MechanicModel> MechanicModels { get; set; }
    }
}
