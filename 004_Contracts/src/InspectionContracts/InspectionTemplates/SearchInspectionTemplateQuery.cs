/*
 * Paged text query extended with an optional LastUpdatedSince timestamp and an Id string, both
 * null unless set.
 */
using Common.Queries;
using System;

namespace Contracts.InspectionContracts.InspectionTemplates
{
    public class SearchInspectionTemplateQuery:PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string Id { get; set; }
    }
}
