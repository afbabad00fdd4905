/*
 * Maps to its own table a pairing of two Company objects, one as PreferredSupplierHolding and one
 * as Customer, under the inherited id.
 */
using Common.Data;
using Contracts.Owners;
using Contracts.Suppliers;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contracts.Companies
{
    [Table("OwnerHoldingPreferredSupplierHoldings")]
    public class OwnerHoldingPreferredSupplierHolding : IdentityModel<string>
    {
        public Company PreferredSupplierHolding { get; set; }
        public Company Customer { get; set; }
    }
}
