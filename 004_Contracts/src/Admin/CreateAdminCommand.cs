/*
 * Carries the five fields for creating an administrator. Unlike AdminModel, it has no LoginId,
 * deletion or timestamp fields.
 */
using Common.Commands;
using Contracts.Companies;

namespace Contracts.Admin
{
    public class CreateAdminCommand
    {
        public string FullName { get; set; }
        public string MobileNumber { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool Super { get; set; }
    }
}
