/*
 * Both classes inherit every OwnerBreakdownsQuery member and add none.
 */
using Common.Queries;

namespace Contracts.Breakdown
{
    public class SupplierBreakdownsQuery:OwnerBreakdownsQuery
    {
    }
    public class SupplierWorkshopBreakdownsQuery : OwnerBreakdownsQuery
    {
    }
}
