/*
 * Query input with an optional LastUpdatedSince timestamp and a LinkedOwnerId string; both start
 * as null.
 */
using System;

namespace Contracts.InspectionContracts
{
    public class GetRepairUserInspectionsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string LinkedOwnerId { get; set; }
    }
}
