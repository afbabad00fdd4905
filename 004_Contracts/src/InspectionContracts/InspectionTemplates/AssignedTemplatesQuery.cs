/*
 * Paged text query that adds an optional LastUpdatedSince timestamp and an Id string, both null
 * unless set.
 */
using Common.Queries;
using System;

namespace Contracts.InspectionContracts.InspectionTemplates
{
    public class AssignedTemplatesQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public string Id { get; set; }
    }
}
