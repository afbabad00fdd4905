namespace Contracts.BreakdownActions
{
    /// <summary>
    /// The last recorded interaction on a breakdown.
    /// </summary>
    public class AuditModel
    {
    }
}
