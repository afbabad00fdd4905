/*
 * Same shape as GetAllActivePanicsQuery: a single nullable LastUpdatedSince.
 */
using System;

namespace Contracts.Panics
{
    public class GetOfflineAllActivePanicsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
