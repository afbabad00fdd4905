/*
 * Report kinds, numbered from 0 for Panic to 8 for Fleet.
 */
namespace Contracts.Reporting
{
    public enum ReportType
    {
        Panic = 0,
        CallMe=1,
        Breakdown=2,
        SupplierBreakdown=3,
        Resolution=4,
        Owner=5,
        Supplier=6,
        Inspections=7,
        Fleet=8
    }
}
