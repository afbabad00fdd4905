/*
 * Whether a breakdown is partial (0) or total (1).
 */
namespace Contracts.Breakdown
{
    public enum BreakdownType
    {
        Partial = 0,
        Total = 1
    }
}
