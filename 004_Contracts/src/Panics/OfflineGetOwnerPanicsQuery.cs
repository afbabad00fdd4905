/*
 * Holds only a nullable LastUpdatedSince, with no Offline flag unlike GetOwnerPanicsQuery.
 */
using System;

namespace Contracts.Panics
{
    public class OfflineGetOwnerPanicsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
