namespace Contracts.BreakdownMechanics
{
    /// <summary>
    /// A mechanic's distance and estimated arrival for a breakdown.
    /// </summary>
    public class DistanceAndETA
    {
    }
}
