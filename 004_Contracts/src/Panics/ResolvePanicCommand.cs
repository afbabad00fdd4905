/*
 * Brings no members beyond those of IdentityModel<string>.
 */
using Common.Data;

namespace Contracts.Panics
{
    public class ResolvePanicCommand : IdentityModel<string>
    {

    }
}
