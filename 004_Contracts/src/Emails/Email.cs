/*
 * Pairs a message Text with one EmailAddress under the inherited identity.
 */
using Common.Data;

namespace Contracts.Emails
{
    public class Email : IdentityModel<string>
    {
        public string Text { get; set; } 
        public string EmailAddress {get; set; }
    }

}
