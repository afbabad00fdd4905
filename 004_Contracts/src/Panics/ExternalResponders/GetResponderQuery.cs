/*
 * Holds one string CalloutId, the same type as CalloutResponder.CalloutId.
 */
namespace Contracts.Panics.ExternalResponders
{
    public class GetResponderQuery
    {
        public string CalloutId { get; set; }
    }
}
