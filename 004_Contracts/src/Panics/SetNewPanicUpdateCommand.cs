/*
 * Declares no members beyond those it inherits from IdentityModel<string>.
 */
using Common.Data;

namespace Contracts.Panics
{
    public class SetNewPanicUpdateCommand : IdentityModel<string>
    {

    }
}
