/*
 * Adds a Reference string and a Test flag to the inherited identity.
 */
using Common.Data;

namespace Contracts.Panics
{
    public class CreatePanicCommand : IdentityModel<string>
    {
        public string Reference { get; set; }
        public bool Test { get; set; }
    }
}
