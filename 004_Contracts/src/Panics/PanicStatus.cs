/*
 * Panic lifecycle states, implicitly numbered from Opened 0 through Resolved 4.
 */
namespace Contracts.Panics
{
    public enum PanicStatus
    {
        Opened,
        InProgress,
        Closed,
        Cancelled,
        Resolved
    }
}
