/*
 * Details for creating a mechanic: contact data, credentials, the supplier id it belongs to, and
 * three images held as strings, plus a flag for non-app mechanics and a ResendEmail flag.
 */
using Common.Data;

namespace Contracts.Mechanics
{
    public class CreateMechanicCommand : IdentityModel<string>
    {
        public bool NonAppMechanic { get; set; }
        public string FullName { get; set; }
        public string MobileNumber { get; set; }
        public string Username { get; set; }
        public bool RegisterNorvelin { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string SupplierModelId { get; set; }

        public string LicenseImage { get; set; }
        public string PhotoImage { get; set; }
        public string IdImage { get; set; }

        public bool ResendEmail { get; set; }

        public string AlternateMobileNumber { get; set; }
        public string IdNumber { get; set; }

    }
}
