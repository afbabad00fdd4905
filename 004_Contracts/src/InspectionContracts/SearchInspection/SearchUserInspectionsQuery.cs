/*
 * Paged text query that adds an optional LastUpdatedSince timestamp, left null unless the caller
 * sets it.
 */
using Common.Queries;
using System;

namespace Contracts.InspectionContracts.SearchInspection
{
   public class SearchUserInspectionsQuery :PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
