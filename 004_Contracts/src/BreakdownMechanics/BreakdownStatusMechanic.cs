/*
 * Per-mechanic states for a breakdown, implicitly numbered from Accepted 0 to Released 4.
 */
namespace Contracts.BreakdownMechanics
{
    public enum BreakdownStatusMechanic
    {
        Accepted,
        Rejected,
        Pending,
        NoResponse,
        Released
    }
}
