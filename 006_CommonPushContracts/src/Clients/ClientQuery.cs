/*
 * Declares a distinct client query type that adds no members to PagedWithTextQuery.
 */
using Common.Queries;

namespace Common.Push.Contracts.Clients
{
    public class ClientQuery : PagedWithTextQuery
    {
    }
}
