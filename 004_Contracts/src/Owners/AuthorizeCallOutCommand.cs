/*
 * Pairs the members inherited from IdentityModel<string> with one Authorize flag.
 */
using Common.Data;

namespace Contracts.Owners
{
    public class AuthorizeCallOutCommand: IdentityModel<string>
    {
        public bool Authorize { get; set; }
    }
}
