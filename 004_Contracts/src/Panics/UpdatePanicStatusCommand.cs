/*
 * Pairs the inherited identity members with one PanicStatus value.
 */
using Common.Data;

namespace Contracts.Panics
{
    public class UpdatePanicStatusCommand : IdentityModel<string>
    {
        public PanicStatus PanicStatus { get; set; }

    }
}
