/*
 * Supplier company kinds, implicitly numbered Breakdown 0 and InspectionBreakdown 1.
 */
namespace Contracts.BreakdownSuppliers
{
    public enum BreakdownSupplierCompanyType
    {
        Breakdown,
        InspectionBreakdown
    }
}
