/*
 * Carries a driver's names, contact numbers, email, password, OwnerModelId and IdNumber, plus
 * RegisterNorvelin and ResendEmail flags that are false unless set; DriverModel's RegisterNorvelin
 * starts true instead.
 */
using Common.Data;

namespace Contracts.drivers
{
    public class CreateDriverCommand : IdentityModel<string>
    {
        public string FullName { get; set; }
        public string Username { get; set; }
        public string AlternateMobileNumber { get; set; }
        public string MobileNumber { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string OwnerModelId { get; set; }

        public string IdNumber { get; set; }
        public bool RegisterNorvelin { get; set; }

        public bool ResendEmail { get; set; }
    }
}
