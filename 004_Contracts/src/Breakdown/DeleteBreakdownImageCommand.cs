/*
 * Adds one Image string to its IdentityModel<string> base.
 */
using Common.Data;

namespace Contracts.Breakdown
{
    public class DeleteBreakdownImageCommand : IdentityModel<string>
    {
        public string Image { get; set; }
    }
}
