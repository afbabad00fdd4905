/*
 * Emails is a single string rather than a collection, and sits beside an Inspection flag.
 */
using Common.Data;

namespace Contracts.AnnEmail
{
    public class EmailAnnoymousCommand: IdentityModel<string>
    {
        public string Emails { get; set; }
        public bool Inspection { get; set; }
    }
}
