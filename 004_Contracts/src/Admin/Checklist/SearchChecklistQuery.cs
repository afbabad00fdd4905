/*
 * Empty query type that carries no filter criteria.
 */
namespace Contracts.Admin.Checklist
{
    public class SearchChecklistQuery
    {
    }
}
