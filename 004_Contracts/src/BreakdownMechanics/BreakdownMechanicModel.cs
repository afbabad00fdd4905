namespace Contracts.BreakdownMechanics
{
    /// <summary>
    /// The mechanic assigned to a breakdown.
    /// </summary>
    public class BreakdownMechanicModel
    {
    }
}
