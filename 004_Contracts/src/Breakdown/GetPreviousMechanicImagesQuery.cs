/*
 * Has the same single BreakdownId member as GetAcceptedMechanicImagesQuery, as its own type.
 */
namespace Contracts.Breakdown
{
    public class GetPreviousMechanicImagesQuery
    {
        public string BreakdownId { get; set; }
    }
}
