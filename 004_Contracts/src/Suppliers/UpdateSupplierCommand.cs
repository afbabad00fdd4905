/*
 * Request to change a supplier's company, contact, login and registration details, plus its
 * keywords and mechanics.
 */
namespace Contracts.Suppliers
{
    using System.Collections.Generic;

    using Common.Data;

    using Contracts.Companies;
    using Contracts.Mechanics;

    /// <summary>
    /// The supplier update user command.
    /// </summary>
    public class UpdateSupplierCommand : IdentityModel<string>
    {
        public string CompanyId { get; set; }

        public string AlternateMobileNumber { get; set; }

        public string Username { get; set; }

        /// <summary>
        /// Has no initializer, so it is false unless the sender sets it, whereas SupplierModel
        /// starts at true.
        /// </summary>
        public bool RegisterNorvelin { get; set; }

        public string CompanyName { get; set; }

        public string Xero { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public string MobileNumber { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// An ICollection here, where CreateSupplierCommand uses List, so code that uses this type
        /// can rely only on ICollection members.
        /// </summary>
        public ICollection<string> Keywords { get; set; }

        public ICollection<MechanicModel> MechanicModels { get; set; }

        public bool ResendEmail { get; set; }
    }
}
