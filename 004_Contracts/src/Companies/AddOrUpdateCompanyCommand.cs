/*
 * Carries the editable Company fields, with coordinates as strings, a HoldingCompanyId, the
 * IsHoldingCompany flag and a CompanyType, on top of the inherited identity.
 */
using Common.Data;

namespace Contracts.Companies
{
    public class AddOrUpdateCompanyCommand : IdentityModel<string>
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string Cell { get; set; }
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public string HoldingCompanyId { get; set; }
        public bool IsHoldingCompany { get; set; }
        public CompanyType CompanyType { get; set; }
    }
}
