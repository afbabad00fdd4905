/*
 * Inherits IdentityModel<string> members and declares none of its own.
 */
using Common.Data;

namespace Contracts.Reporting
{
    public class SearchAllCachedReportsQuery : IdentityModel<string> { }
}
