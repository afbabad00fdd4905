/*
 * Extends PagedWithTextQuery with an optional last-updated time and thirteen int sort fields, each
 * 0 unless the caller sets it.
 */
using Common.Queries;
using System;

namespace Contracts.InspectionContracts.InspectionBreakdowns
{
    public class GetInspectionBreakdownsQuery : PagedWithTextQuery
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
        public int SortRef { get; set; }
        public int SortCust { get; set; }
        public int SortReg { get; set; }
        public int SortLocation { get; set; }
        public int SortDuration { get; set; }
        public int SortDriver { get; set; }
        public int SortMechanic { get; set; }
        public int SortSupplier { get; set; }
        public int SortStatus { get; set; }
        public int SortDate { get; set; }
        public int SortLastInteractionDate { get; set; }
        /// <summary>
        /// These last two start lower-case, unlike the Sort fields above, so bindings and
        /// references must match that casing exactly.
        /// </summary>
        public int sortLastInteractionName { get; set; }
        public int sortLastInteraction { get; set; }

    }
}
