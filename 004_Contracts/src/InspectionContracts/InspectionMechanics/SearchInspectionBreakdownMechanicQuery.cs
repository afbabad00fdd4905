/*
 * Extends PagedWithTextQuery with an optional last-updated time and a single string
 * BreakdownMechanicId.
 */
using Common.Queries;
using System;

namespace Contracts.InspectionContracts.InspectionMechanics
{
    public class SearchInspectionBreakdownMechanicQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }

        /// <summary>
        /// inspection Id
        /// </summary>
        public string BreakdownMechanicId { get; set; }
    }
}
