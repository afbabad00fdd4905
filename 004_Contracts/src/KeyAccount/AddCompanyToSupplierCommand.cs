/*
 * Command carrying a company id and an Unassign flag for a supplier assignment.
 */
using Common.Data;
namespace Contracts.KeyAccount
{
    public class AddCompanyToSupplierCommand : IdentityModel<string>
    {
        public string CompanyId { get; set; }
        public bool Unassign { get ; set ; }
    }
}
