/*
 * Paged text query inherited from PagedWithTextQuery, extended with an optional LastUpdatedSince
 * timestamp that is left null unless set.
 */
using Common.Queries;
using System;

namespace Contracts.InspectionContracts.InspectionTemplateItems
{
    public class SearchInspectionTemplateItemQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
