/*
 * Declares no members beyond those its IdentityModel<string> base supplies.
 */
using Common.Data;
using Contracts.InspectionModels.Inspectionbreakdowns;

namespace Contracts.Breakdown
{
    public class DeleteBreakdownCommand: IdentityModel<string>
    {
        
    }
}
