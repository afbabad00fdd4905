/*
 * Declares no members, so it carries only what IdentityModel<string> provides.
 */
using Contracts.InspectionModels.Inspectionbreakdowns;
using Common.Data;
using Contracts.Breakdown;

namespace Contracts.drivers
{
    public class SearchDriverInBreakdownQuery : IdentityModel<string>
    {
    }
}
