/*
 * Carries only the members inherited from IdentityModel<string>; it adds none.
 */
using Common.Data;

namespace Contracts.Panics
{
    public class CancelPanicCommand : IdentityModel<string>
    {

    }
}
