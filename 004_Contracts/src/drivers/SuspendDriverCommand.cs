/*
 * Adds Id and OwnerId strings to everything PagedWithTextQuery carries.
 */
using Common.Queries;

namespace Contracts.drivers
{
    public class SuspendDriverCommand : PagedWithTextQuery
    {
        public string Id { get; set; }

        public string OwnerId { get; set; }
    }
}
