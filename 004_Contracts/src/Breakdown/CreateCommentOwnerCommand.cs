/*
 * Carries a Comment string and an Inspection flag on an IdentityModel<string> base.
 */
using Common.Data;
using Contracts.InspectionModels.Inspectionbreakdowns;

namespace Contracts.Breakdown
{
    public class CreateCommentOwnerCommand:IdentityModel<string>
    {
        public  string Comment { get; set; }
        public  bool Inspection { get; set; }
    }
}
