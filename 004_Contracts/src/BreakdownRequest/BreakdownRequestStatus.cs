/*
 * Breakdown request states with spaced values, from Created 0 up to Closed 20, ascending as
 * declared.
 */
namespace Contracts.BreakdownRequest
{
    public enum BreakdownRequestStatus
    {
        Created=0,
        
        Rejected = 10,
        BreakdownCreated = 15,
        
       
        Postponed = 17,
        Offloading=18,
        Closed = 20
    }
}
