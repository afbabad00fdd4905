/*
 * Adds one Reference string; unlike CreatePanicCommand it has no Test flag.
 */
using Common.Data;

namespace Contracts.PleaseCalls
{
    public class CreatePleaseCallCommand : IdentityModel<string>
    {
        public string Reference { get; set; }

    }
}
