/*
 * Pairs a CompanyId with a BreakdownSupplierCompanyType and an Assigned flag, alongside the
 * inherited identity.
 */
using Common.Data;

namespace Contracts.BreakdownSuppliers
{
    public class AddBreakdownSupplierCompanyCommand: IdentityModel<string>
    {
        public BreakdownSupplierCompanyType BreakdownSupplierCompanyType { get; set; }
        public string CompanyId { get; set; }
        public bool Assigned { get; set; }
    }
}
