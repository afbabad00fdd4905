/*
 * Query input whose only member is an optional LastUpdatedSince timestamp, which is left null
 * unless set.
 */
using System;

namespace Contracts.InspectionContracts
{
    public class GetOfflineUserInspectionsQuestionsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
