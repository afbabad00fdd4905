/*
 * Has the same five admin fields as CreateAdminCommand, but sits on an IdentityModel<string> base,
 * which CreateAdminCommand lacks.
 */
using Common.Commands;
using Common.Data;

namespace Contracts.Admin
{
    public class UpdateAdminCommand : IdentityModel<string>
    {
        public string FullName { get; set; }
        public string MobileNumber { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool Super { get; set; }
    }
}
