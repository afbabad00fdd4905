/*
 * Extends PagedWithTextQuery with an optional last-updated time and a string BreakdownId naming
 * one breakdown.
 */
using Common.Queries;
using System;

namespace Contracts.InspectionContracts.InspectionBreakdownNotes
{
    public class GetInspectionBreakdownNotesQuery : PagedWithTextQuery
    {

        public DateTimeOffset? LastUpdatedSince { get; set; }

        /// <summary>
        /// Breakdown Id
        /// </summary>
        public string BreakdownId { get; set; }

    }
}
