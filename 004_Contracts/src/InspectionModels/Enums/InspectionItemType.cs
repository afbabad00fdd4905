namespace Contracts.InspectionModels.Enums
{
    /// <summary>
    /// Inspection section item types.
    /// Headings should be repeated on each section in the UI
    /// Question are alaways yes no question with ability to attach proof of damages etc.
    /// </summary>
    public enum InspectionItemType
    {
        /// <summary>
        /// Heading is the default (0) for an item whose type is not set.
        /// </summary>
        Heading = 0,
        Field = 1,
        Question = 2,
        Comment = 3,
        Image = 4,
    }
}
