/*
 * Adds nothing to the members inherited from IdentityModel<string>.
 */
using Common.Data;

namespace Contracts.PleaseCalls
{
    public class CancelPleaseCallCommand : IdentityModel<string>
    {

    }
}
