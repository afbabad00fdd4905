/*
 * Names a breakdown by BreakdownId with one Accept flag, which is false by default.
 */
namespace Contracts.Breakdown
{
    public class DriverBreakdownResolveCommand
    {
        public string BreakdownId { get; set; }
        public bool Accept { get; set; }
    }
}
