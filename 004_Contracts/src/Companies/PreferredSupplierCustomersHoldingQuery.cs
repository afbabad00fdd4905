/*
 * Declares no members, so it carries only what IdentityModel<string> provides.
 */
using Common.Data;

namespace Contracts.Companies
{

    public class PreferredSupplierCustomersHoldingQuery : IdentityModel<string>
    {

    }
}
