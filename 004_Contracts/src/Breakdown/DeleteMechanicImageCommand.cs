/*
 * Adds only an Inspection flag to its IdentityModel<string> base.
 */
using Common.Data;

namespace Contracts.Breakdown
{
    public class DeleteMechanicImageCommand : IdentityModel<string>
    {
        public bool Inspection { get; set; }
    }
}
