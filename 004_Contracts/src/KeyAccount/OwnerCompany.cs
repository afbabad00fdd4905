/*
 * Pairs an owner id with a company id.
 */
using Common.Data;

namespace Contracts.KeyAccount
{
    public class OwnerCompany : IdentityModel<string>
    {
        public string OwnerId { get; set; }

        public string CompanyId { get; set; }
    }
}
