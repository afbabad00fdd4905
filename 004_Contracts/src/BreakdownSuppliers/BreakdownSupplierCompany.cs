/*
 * Links a breakdown to a supplier company by two string ids, tagged with the supplier type, plus
 * creation and deletion fields.
 */
using Common.Data;
using Contracts.Companies;
using System;

namespace Contracts.BreakdownSuppliers
{
   public class BreakdownSupplierCompany : IdentityModel<string>, ILastModifiedOn
    {
        public BreakdownSupplierCompanyType  BreakdownSupplierCompanyType { get; set; }
        public string BreakdownModelId { get; set; }
        public DateTimeOffset CreatedDate { get; set; }
        public bool Deleted { get; set; }
        /// <summary>
        /// Non-nullable, so it holds default(DateTimeOffset) until set, unlike the nullable
        /// DeletedOn below.
        /// </summary>
        public DateTimeOffset DeletedDate { get; set; }
        public string SupplierCompanyId { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }

    }
}
