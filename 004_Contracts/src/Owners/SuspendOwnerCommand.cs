/*
 * Command naming an owner by a lowercase id, built on the paged text query type.
 */
using Common.Queries;

namespace Contracts.Owners
{
    public class SuspendOwnerCommand : PagedWithTextQuery
    {
        public string id { get; set; }
    }
}
