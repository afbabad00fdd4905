/*
 * Defines no members; all it carries comes from IdentityModel<string>.
 */
using Common.Data;

namespace Contracts.PleaseCalls
{
    public class SetNewPleaseCallUpdateCommand : IdentityModel<string>
    {

    }
}
