/*
 * Pairs the inherited identity with one PleaseCallStatus value.
 */
using Common.Data;

namespace Contracts.PleaseCalls
{
    public class UpdatePleaseCallStatusCommand : IdentityModel<string>
    {
        public PleaseCallStatus PleaseCallStatus { get; set; }

    }
}
