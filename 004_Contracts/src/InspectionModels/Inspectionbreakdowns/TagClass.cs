namespace Contracts.InspectionModels.Inspectionbreakdowns
{
    /// <summary>
    /// A tag shown on the breakdown and mechanic screen.
    /// </summary>
    public class TagClass
    {
    }
}
