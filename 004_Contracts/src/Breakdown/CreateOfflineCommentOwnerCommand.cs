/*
 * Has the same two members as CreateCommentOwnerCommand, Comment and Inspection, as a separate
 * type.
 */
using Common.Data;
using Contracts.InspectionModels.Inspectionbreakdowns;

namespace Contracts.Breakdown
{
    public class CreateOfflineCommentOwnerCommand: IdentityModel<string>
    {
        public string Comment { get; set; }
        public bool Inspection { get; set; }
    }
}
