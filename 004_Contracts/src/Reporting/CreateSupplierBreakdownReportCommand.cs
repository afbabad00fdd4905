/*
 * Declares nothing, so only its type travels with a request.
 */
namespace Contracts.Reporting
{
    public class CreateSupplierBreakdownReportCommand
    {

    }
}
