/*
 * Query input holding one optional LastUpdatedSince timestamp, which stays null unless the caller
 * sets it.
 */
using System;

namespace Contracts.InspectionContracts
{
    public class GetOfflineUserInspectionsInspectionTemplateItemFieldsQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
