/*
 * Keyword record tied to a supplier through its SupplierModel property. The supplier lists these
 * records in Keywords, while UpdateSupplierCommand sends keywords as plain strings.
 */
namespace Contracts.Suppliers
{
    using System;

    using Common.Data;

    public class FaultKeyword : IdentityModel<string>, ILastModifiedOn
    {
        public virtual SupplierModel SupplierModel { get; set; }
        public string Keyword { get; set; }

        public DateTimeOffset? LastModifiedOn { get; set; }

        public bool Deleted { get; set; }

        public DateTimeOffset? DeletedOn { get; set; }

        public DateTimeOffset CreatedOn { get; set; }
    }
}
