/*
 * Declares an empty query type with no parameters of its own.
 */
using Common.Queries;

namespace Common.Push.Contracts.Users
{
    public class CurrentUserQuery
    {
    }
}
