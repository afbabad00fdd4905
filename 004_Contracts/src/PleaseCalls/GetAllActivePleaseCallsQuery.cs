/*
 * Its only member is a nullable LastUpdatedSince cut-off.
 */
using System;
namespace Contracts.PleaseCalls
{
    public class GetAllActivePleaseCallsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
