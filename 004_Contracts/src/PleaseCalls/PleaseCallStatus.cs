/*
 * Please-call request states, implicitly numbered from Open 0 through Resolved 3.
 */
namespace Contracts.PleaseCalls
{
    public enum PleaseCallStatus
    {
        Open,
        Closed,
        Cancelled,
        Resolved
    }
}
