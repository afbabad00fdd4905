/*
 * Pairs a supplier id with a company id.
 */
using Common.Data;

namespace Contracts.KeyAccount
{
    public class SupplierCompany : IdentityModel<string>
    {
        public string SupplierId { get; set; }

        public string CompanyId { get; set; }
    }
}
