/*
 * Maps a company to the Companies table with its contact details, string coordinates, CompanyType,
 * and a HoldingCompanyId string next to the IsHoldingCompany flag. Supplier and owner lists are
 * virtual navigation properties, and CompanyViewModel derives from this class.
 */
using Common.Data;
using Contracts.Owners;
using Contracts.Suppliers;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contracts.Companies
{
    [Table("Companies")]
    public class Company : IdentityModel<string>
    {
        /// <summary>
        /// Set from DateTimeOffset.UtcNow each time an instance is constructed, so a new company
        /// carries its creation time without the caller setting it.
        /// </summary>
        public DateTimeOffset CreatedDateTime { get; set; } = DateTimeOffset.UtcNow;
        public string Name { get; set; }
        public bool Deleted { get; set; } = false;
        public string Address { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Cell { get; set; }
        public DateTimeOffset DeletedDate { get; set; }
        public DateTimeOffset UpdatedDateTime { get; set; }
        public string HoldingCompanyId { get; set; }
        public bool IsHoldingCompany { get; set; }
        public CompanyType CompanyType { get; set; }

        #region Navigation Properties

        public virtual List<SupplierModel> SupplierModels { get; set; }

        public virtual List<OwnerModel> OwnerModels { get; set; }

        #endregion

        #region RemovingTemplate

        /// <summary>
        /// Not virtual, unlike the two lists above, so a subclass or proxy cannot override it.
        /// </summary>
        public List<InspectionModels.TemplateCompanyModel> TemplateCompanyModels { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }

        #endregion
    }
}
