/*
 * Stored setup value with an authorization code and a Deleted flag.
 */
using Common.Data;

namespace Contracts.Management
{
    public class SetupValue: IdentityModel<string>
    {
        public string NorvelinAuthorizationCode { get; set; }

        public bool Deleted { get; set; }

    }
}
