/*
 * Declares no members, so an instance carries no data.
 */
namespace Contracts.Reporting
{
    public class CreateBreakdownReportCommand
    {

    }
}
