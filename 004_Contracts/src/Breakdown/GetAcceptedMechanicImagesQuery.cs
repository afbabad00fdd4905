/*
 * Selects by a single BreakdownId string, with no base class or paging.
 */
namespace Contracts.Breakdown
{
    public class GetAcceptedMechanicImagesQuery
    {
        public string BreakdownId { get; set; }
    }
}
