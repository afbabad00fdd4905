/*
 * Details for updating a mechanic's name, contact data, credentials and RegisterNorvelin flag.
 */
using Common.Data;

namespace Contracts.Mechanics
{
    public class UpdateMechanicCommand : IdentityModel<string>
    {

        public string FullName { get; set; }
        public string MobileNumber { get; set; }
        public string Username { get; set; }
        public string AlternateMobileNumber { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool RegisterNorvelin { get; set; }
    }
}
