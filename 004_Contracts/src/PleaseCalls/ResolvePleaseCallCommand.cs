/*
 * Carries no members besides those inherited from IdentityModel<string>.
 */
using Common.Data;

namespace Contracts.PleaseCalls
{
    public class ResolvePleaseCallCommand : IdentityModel<string>
    {

    }
}
