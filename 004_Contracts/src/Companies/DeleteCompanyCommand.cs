/*
 * Adds a HoldingCompany flag, false unless set, to the inherited identity.
 */
using Common.Data;
namespace Contracts.Companies
{
    public class DeleteCompanyCommand : IdentityModel<string>
    {
        public bool HoldingCompany { get; set; } = false;
    }
}
