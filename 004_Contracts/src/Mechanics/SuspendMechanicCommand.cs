/*
 * Command naming a mechanic by a lowercase id and a supplier id, built on the paged text query
 * type.
 */
using Common.Queries;

namespace Contracts.Mechanics
{
    public class SuspendMechanicCommand : PagedWithTextQuery
    {
        public string id { get; set; }
        public string SupplierId { get; set; }
    }
}
