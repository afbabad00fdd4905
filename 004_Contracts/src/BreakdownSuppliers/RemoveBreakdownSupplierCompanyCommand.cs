/*
 * Same shape as AddBreakdownSupplierCompanyCommand, but the type property starts lower-case, so
 * references must use that exact name.
 */
using Common.Data;

namespace Contracts.BreakdownSuppliers
{
    public class RemoveBreakdownSupplierCompanyCommand : IdentityModel<string>
    {
        public BreakdownSupplierCompanyType breakdownSupplierCompanyType { get; set; }
        public string CompanyId { get; set; }
        public bool Assigned { get; set; }
    }
}
