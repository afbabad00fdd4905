/*
 * Carries one optional filter, a nullable LastUpdatedSince timestamp.
 */
using System;

namespace Contracts.Panics
{
    public class GetAllActivePanicsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
